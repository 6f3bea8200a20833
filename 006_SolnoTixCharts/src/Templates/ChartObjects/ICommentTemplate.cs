/*
 * Extends shape styling for comment objects with a font, a transparency flag, a System.Drawing
 * text alignment and a floating flag.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ICommentTemplate : IChartShapeTemplate
    {
        IFontTemplate Font
        {
            get;
        }

        bool Transparency
        {
            get;
        }

        StringAlignment Alignment
        {
            get;
        }

        bool Floating
        {
            get;
        }
    }
}
