/*
 * Gives read-only access to the chart's settings object through one property.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface IChartPropertyRegistry
    {
        IChartSettings ChartProperties { get; }
    }
}
