/*
 * Extends the coloured balloon with a Placement setting; its two-colour constructor switches the
 * font to white after the base has set the line, border and label colours.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BalloonTemplateEx : BalloonTemplate, IBalloonTemplateEx
    {
        public BalloonPlacement Placement { get; set; }

        public BalloonTemplateEx()
        {

        }

        public BalloonTemplateEx(Color lineColor, Color fillColor)
            : base(lineColor, fillColor)
        {
            Font.Color = Color.White;
        }

        
    }
}
