using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for the chart surface.
    /// </summary>
    public interface ISurfaceTemplate
    {
        /// <summary>
        /// Gets the background color.
        /// </summary>
        Color BackgroundColor
        {
            get;
        }

        /// <summary>
        /// Gets the pane splitter color.
        /// </summary>
        Color SplitterColor
        {
            get;
        }

        /// <summary>
        /// Gets the label shadow transparency.
        /// </summary>
        int LabelShadowTransparency
        {
            // An int here, unlike SpreadTransparency, which is a byte from 0 to 255.
            get;
        }

        /// <summary>
        /// Gets the spread transparency.
        /// </summary>
        byte SpreadTransparency
        {
            // A byte, so the range is 0 to 255, which suits an alpha value.
            get;
        }

        /// <summary>
        /// Gets the spread color.
        /// </summary>
        Color SpreadColor
        {
            get;
        }

        /// <summary>
        /// Gets the domains background color.
        /// </summary>
        Color DomainsBackgroundColor
        {
            get;
        }

        /// <summary>
        /// Gets the label alignment.
        /// </summary>
        LabelAlignment LabelAlignment
        {
            get;
        }
    }
}
