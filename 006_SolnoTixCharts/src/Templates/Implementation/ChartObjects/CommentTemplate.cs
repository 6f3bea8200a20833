/*
 * Appearance template for comment boxes: fill and border from the shape template, plus font,
 * alignment, transparency and a floating flag. The interface members return the same values as the
 * public properties.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class CommentTemplate : ChartShapeTemplate, ICommentTemplate
    {
        public FontTemplate Font { get; set; }

        public bool Transparency { get; set; }

        public StringAlignment Alignment { get; set; }

        public bool Floating { get; set; }

        /// <summary>
        /// The interface sees the font through IFontTemplate and gets read-only views of the public
        /// properties.
        /// </summary>
        IFontTemplate ICommentTemplate.Font => Font;

        bool ICommentTemplate.Transparency => Transparency;

        StringAlignment ICommentTemplate.Alignment => Alignment;

        /// <summary>
        /// Defaults: yellow fill, black border, black 8-point Arial text, near alignment,
        /// transparency on. Floating keeps the bool default of false.
        /// </summary>
        public CommentTemplate()
        {
            BrushColor = Color.Yellow;
            BorderColor = Color.Black;
            Font = new FontTemplate
            {
                Color = Color.Black,
                Family = "Arial",
                Size = 8,
            };
            Alignment = StringAlignment.Near;
            Transparency = true;
        }
    }
}
