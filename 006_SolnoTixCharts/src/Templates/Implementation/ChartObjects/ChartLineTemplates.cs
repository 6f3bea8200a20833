/*
 * Default templates for simple line drawings: horizontal and vertical lines with a balloon, trend
 * lines, angled trend lines and freehand strokes. Each is built fresh in the constructor and
 * returned unchanged through explicit interface properties.
 */
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    using SolnoTix.Charts.Templates.ChartObjects;

    public class ChartLineTemplates : IChartLineTemplates
    {
        public ChartLineWithBaloonTemplate HorizontalLine { get; set; }
        public ChartLineWithBaloonTemplate VerticalLine { get; set; }
        public ChartLineTemplate FreeHand { get; set; }
        public TrendLineTemplate TrendLine { get; set; }
        public TrendLineByAngleTemplate TrendLineByAngle { get; set; }

        IChartLineWithBalloonTemplate IChartLineTemplates.HorizontalLine { get { return HorizontalLine; } }
        IChartLineWithBalloonTemplate IChartLineTemplates.VerticalLine { get { return VerticalLine; } }
        ILineTemplate IChartLineTemplates.FreeHand { get { return FreeHand; } }
        ITrendLineTemplate IChartLineTemplates.TrendLine { get { return TrendLine; } }
        ITrendLineByAngleTemplate IChartLineTemplates.TrendLineByAngle { get { return TrendLineByAngle; } }

        public ChartLineTemplates()
        {
            // Horizontal and vertical lines get separate instances, so editing one does not alter
            // the other.
            HorizontalLine = new ChartLineWithBaloonTemplate();
            VerticalLine = new ChartLineWithBaloonTemplate();
            TrendLine = new TrendLineTemplate();
            TrendLineByAngle = new TrendLineByAngleTemplate();
            // Freehand uses the base line template: black, width 1, solid, alerts off.
            FreeHand = new ChartLineTemplate();
        }
    }
}
