namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    using SolnoTix.Algo.Core.Interfaces;

    /// <summary>
    /// Sorts the repository's trading systems into categories and keeps the trading system quick list.
    /// </summary>
    public interface ITradingSystemCategorizer : IAlgorithmCategorizer<ITradingSystemAdapter>
    {
    }
}
