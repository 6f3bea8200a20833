/*
 * Shared font and line settings for balloon templates. The explicit interface members return the
 * concrete FontTemplate and LineTemplate properties, so code using the class gets settable
 * concrete types while interface callers see only the interface types. A new instance starts with
 * black 8 point Arial and a default line.
 */
using SolnoTix.Charts.Templates.Interfaces;
using System.Drawing;
using IxneDor;
using IxneDor.Core;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BaloonBaseTemplate : ObjectBase, IBalloonBaseTemplate
    {
        IFontTemplate IBalloonBaseTemplate.Font
        {
            get
            {
                return Font;
            }
        }

        ILineTemplate IBalloonBaseTemplate.Line
        {
            get
            {
                return Line;
            }
        }

        public FontTemplate Font { get; set; }
        public LineTemplate Line { get; set; }

        public BaloonBaseTemplate()
        {
            Font = new FontTemplate{Color = Color.Black,Family = "Arial",Size = 8};
            Line = new LineTemplate();
        }
    }
}
