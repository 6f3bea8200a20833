using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for a line.
    /// </summary>
    public interface ILineTemplate
    {
        /// <summary>
        /// Gets a line color.
        /// </summary>
        Color Color
        {
            get;
        }

        /// <summary>
        /// Gets a <see cref="DashStyle">dash style</see>.
        /// </summary>
        DashStyle Style
        {
            get;
        }

        /// <summary>
        /// Gets a line width.
        /// </summary>
        int Width
        {
            // Width in pixels; use together with Style when creating the pen.
            get;
        }
    }
}
