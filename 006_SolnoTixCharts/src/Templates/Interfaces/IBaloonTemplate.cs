/*
 * Adds label and border colors to the common balloon line and font settings.
 */
namespace SolnoTix.Charts.Templates.Interfaces
{
    using System.Drawing;

    public interface IBaloonTemplate : IBaloonBaseTemplate
    {
        Color LabelColor { get; }

        Color BorderColor { get; }
    }
}
