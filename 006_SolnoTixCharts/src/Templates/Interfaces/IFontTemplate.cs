using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a font template.
    /// </summary>
    public interface IFontTemplate
    {
        /// <summary>
        /// Gets a value indicating whether the font is bold.
        /// </summary>
        bool IsBold
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the font is underlined.
        /// </summary>
        bool IsUnderlined
        {
            get;
        }

        /// <summary>
        /// Gets the font family.
        /// </summary>
        string Family
        {
            get;
        }

        /// <summary>
        /// Gets the font color.
        /// </summary>
        Color Color
        {
            get;
        }

        /// <summary>
        /// Gets the font size.
        /// </summary>
        int Size
        {
            // An integer size; fractional point sizes cannot be expressed.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the font is italic.
        /// </summary>
        bool IsItalic
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the font is striked out.
        /// </summary>
        bool IsStrikedOut
        {
            get;
        }
    }
}
