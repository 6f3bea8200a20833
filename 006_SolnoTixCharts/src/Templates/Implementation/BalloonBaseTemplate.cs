/*
 * Holds the font and line shared by all balloon templates, each exposed to IBalloonBaseTemplate as
 * its interface type. The constructor gives every balloon a black, size 8 Arial font and a default
 * LineTemplate, so derived constructors can change Font and Line members without null checks.
 */
using System.Drawing;
using IxneDor.Core;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BalloonBaseTemplate : ObjectBase, IBalloonBaseTemplate 
    {
        IFontTemplate IBalloonBaseTemplate.Font
        {
            get { return Font; }
        }

        ILineTemplate IBalloonBaseTemplate.Line
        {
            get { return Line; }
        }

        public Implementation.FontTemplate Font { get; set; }

        public Implementation.LineTemplate Line { get; set; }

        public BalloonBaseTemplate()
        {
            Font = new Implementation.FontTemplate
            {
                Color = Color.Black,
                Family = "Arial",
                Size = 8
            };
            Line = new Implementation.LineTemplate();
        }
    }
}
