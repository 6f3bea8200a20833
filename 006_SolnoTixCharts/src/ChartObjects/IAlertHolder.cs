/*
 * Chart objects that carry alert settings and derive their alert template from a chart template.
 */
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.ChartObjects
{
    public interface IAlertHolder : IChartObject
    {
        AlertInfo Alert { get;}

        IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate);
    }
}
