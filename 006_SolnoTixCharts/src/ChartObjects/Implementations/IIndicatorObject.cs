using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// An indicator placed on the chart.
    /// </summary>
    public interface IIndicatorObject : IAlgorithmObject<IIndicatorAdapter>
    {
    }
}
