using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for a ruller
    /// </summary>
    public interface IRulerTemplate
    {
        /// <summary>
        /// Gets the background color.
        /// </summary>
        Color BackgroundColor
        {
            get;
        }

        /// <summary>
        /// Gets the line color.
        /// </summary>
        Color LineColor
        {
            get;
        }

        /// <summary>
        /// Gets the font template.
        /// </summary>
        IFontTemplate Font
        {
            get;
        }

        /// <summary>
        /// Gets the width of the vertical ruler.
        /// </summary>
        int VeriticalRulerWidth
        {
            // The property name is spelled as it stands; renaming it would break users and stored
            // templates.
            get;
        }
    }
}
