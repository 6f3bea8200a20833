/*
 * Templates for simple drawn lines: horizontal and vertical lines share a balloon-carrying type,
 * free-hand drawing gets a bare line style, and trend lines come in plain and by-angle forms.
 */
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Interfaces.ChartObjects
{
    public interface IChartLineTemplates
    {
        IChartLineWithBalloonTemplate HorizontalLine
        {
            get;
        }

        IChartLineWithBalloonTemplate VerticalLine
        {
            get;
        }

        ILineTemplate FreeHand
        {
            get;
        }

        ITrendLineTemplate TrendLine
        {
            get;
        }

        ITrendLineByAngleTemplate TrendLineByAngle
        {
            get;
        }
    }
}
