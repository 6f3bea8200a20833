using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a bar template.
    /// </summary>
    public interface IBarTemplate
    {
        /// <summary>
        /// Gets an up bar color.
        /// </summary>
        Color UpColor
        {
            get;
        }

        /// <summary>
        /// Gets an down bar color.
        /// </summary>
        Color DownColor
        {
            get;
        }

        /// <summary>
        /// Gets a common line width.
        /// </summary>
        int LineWidth
        {
            get;
            // The only writable bar setting, so line width can be changed on a live template.
            set;
        }
    }
}
