using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a extended bar template.
    /// </summary>
    public interface IExtendedBarTemplate : IBarTemplate
    {
        /// <summary>
        /// Gets an up bar border color.
        /// </summary>
        Color UpBorderColor
        {
            get;
        }

        /// <summary>
        /// Gets an down bar border color.
        /// </summary>
        Color DownBorderColor
        {
            get;
        }
    }
}
