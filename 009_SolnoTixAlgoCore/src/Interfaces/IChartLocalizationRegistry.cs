using IxneDor.Interfaces.Localization;

namespace SolnoTix.Algo.Core.Interfaces
{
    /// <summary>
    /// The translations of the chart texts: names, descriptions and formats of indicators and
    /// trading systems. A registry of its own so it can be registered beside the others.
    /// </summary>
    public interface IChartLocalizationRegistry : ILocalizationRegistry
    {
    }
}
