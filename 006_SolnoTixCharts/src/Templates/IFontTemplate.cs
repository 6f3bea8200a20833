/*
 * Describes a font as read-only values: family, integer size, color and independent bold, italic,
 * underline and strikeout flags.
 */
namespace SolnoTix.Charts.Templates
{
    using System.Drawing;

    public interface IFontTemplate
    {
        bool IsBold { get; }

        bool IsUnderlined { get; }

        string Family { get; }

        Color Color { get; }

        int Size { get; }

        bool IsItalic { get; }

        bool IsStrikedOut { get; }
    }
}
