using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    /// <summary>
    /// Description of an indicator: the algorithm adapter seen as an indicator, so the chart and
    /// the indicator lists can tell indicators from trading systems.
    /// </summary>
    public interface IIndicatorAdapter : IAlgorithmAdapter
    {
    }
}
