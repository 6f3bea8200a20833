using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Interfaces.ChartObjects
{
    /// <summary>
    /// Template of a chart line drawing: its line (colour, dash style, width) and its alert.
    /// </summary>
    public interface IChartLineTemplate : ILineTemplate, IAlertHolderTemplate
    {
    }
}
