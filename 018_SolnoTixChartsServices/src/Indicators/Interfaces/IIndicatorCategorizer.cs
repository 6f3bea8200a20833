namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    using SolnoTix.Algo.Core.Interfaces;

    /// <summary>
    /// Sorts the repository's indicators into categories and keeps the indicator quick list.
    /// </summary>
    public interface IIndicatorCategorizer : IAlgorithmCategorizer<IIndicatorAdapter>
    {
    }
}
