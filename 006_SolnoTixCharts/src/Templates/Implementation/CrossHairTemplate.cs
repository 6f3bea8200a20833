/*
 * Describes the crosshair cursor: line and label styling inherited from the balloon templates,
 * plus a switch for each cursor line and its label. The constructor replaces the inherited Line
 * and Font with fresh instances (a solid black line and a black, size 8 Arial font). It sets a
 * black border of width 1 on a yellow label and turns all four switches on.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class CrossHairTemplate : BalloonTemplate, ICrossHairTemplate
    {
        public bool ShowHorizontalLineCursor { get; set; }

        public bool ShowHorizontalLineLabel { get; set; }

        public bool ShowVerticalLineLabel { get; set; }

        public bool ShowVerticalLineCursor { get; set; }

        public int BorderWidth { get; set; }

        public CrossHairTemplate()
        {
            Line = new LineTemplate
            {
                Color = Color.Black,
                Style = DashStyle.Solid
            };

            BorderColor = Color.Black;
            BorderWidth = 1;
            LabelColor = Color.Yellow;
            Font = new FontTemplate
            {
                Color = Color.Black, Family = "Arial",
                Size = 8
            };

            ShowHorizontalLineCursor = true;
            ShowHorizontalLineLabel = true;
            ShowVerticalLineCursor = true;
            ShowVerticalLineLabel = true;

        }
    }

}
