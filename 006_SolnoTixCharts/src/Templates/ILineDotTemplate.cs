/*
 * Adds a dot color to the settings of a bar template.
 */
namespace SolnoTix.Charts.Templates
{
    using System.Drawing;

    public interface ILineDotTemplate : IBarTemplate
    {
        Color DotColor { get; }
    }
}
