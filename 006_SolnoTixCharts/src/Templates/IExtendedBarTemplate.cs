/*
 * Extends a bar template with separate border colors for up and down bars.
 */
namespace SolnoTix.Charts.Templates
{
    using System.Drawing;

    public interface IExtendedBarTemplate : IBarTemplate
    {
        Color UpBorderColor { get; }

        Color DownBorderColor { get; }
    }
}
