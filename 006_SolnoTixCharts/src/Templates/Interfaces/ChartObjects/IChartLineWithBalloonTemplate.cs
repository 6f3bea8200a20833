/*
 * Line with alert settings and a balloon style, used for the horizontal and vertical lines.
 */
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Interfaces.ChartObjects
{
    public interface IChartLineWithBalloonTemplate : IChartLineTemplate, ILineTemplate, IAlertHolderTemplate
    {
        IBalloonTemplate Baloon
        {
            get;
        }
    }
}
