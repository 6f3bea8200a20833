namespace ForexTrader.Services
{
    using SolnoTix.Services.DataObjects;

    using ForexTrader.Services.ResearchServiceReference;

    using System;

    /// <summary>
    ///     Interface to Autochartist calls
    /// </summary>
    public interface IAutochartistService
    {
        #region Service methods

        /// <summary>
        ///     Get chart patterns
        /// </summary>
        void GetChartPatterns(Action<AutochartistAPIChartPatternResult[]> request, Action<ErrorDTO> onError);

        /// <summary>
        ///     Gets trade ideas
        /// </summary>
        void GetTradeIdeas(Action<AutochartistAPITradeIdeasResult[]> request, Action<ErrorDTO> onError);

        #endregion
    }
}
