/*
 * Adds a placement setting on top of BalloonTemplate. The color constructor passes both colors to
 * the base and then sets the font color to white.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BaloonTemplateEx : BalloonTemplate, IBaloonTemplateEx
    {
        public BalloonPlacement Placement { get; set; }

        public BaloonTemplateEx()
        {}

        public BaloonTemplateEx(Color lineColor, Color fillColor) : base(lineColor, fillColor)
        {
            Font.Color = Color.White;
        }
    }
}
