namespace ForexTrader.Services
{
    using SolnoTix.Services.DataObjects;

    using ForexTrader.Services.Data;
    using ForexTrader.Services.ResearchServiceReference;

    using System;

    /// <summary>
    ///     Interface to GetFTP calls
    /// </summary>
    public interface IFtpFacade
    {
        /// <summary>
        ///     Gets the list of tweets
        /// </summary>
        void GetTweets(Action<TweetsEntity[]> onResult, Action<ErrorDTO> onError);

        #region Autochop methods

        /// <summary>
        ///     Gets a list of chart patterns
        /// </summary>
        void GetChartPatterns(
            Action<AutochartistAPIChartPatternResult[]> onResult, 
            Action<ErrorDTO> onError);

        /// <summary>
        ///     Gets a list of trade ideas
        /// </summary>
        void GetTradeIdeas(Action<AutochartistAPITradeIdeasResult[]> onResult, Action<ErrorDTO> onError);

        #endregion

        /// <summary>
        ///     Gets the auto chart session
        /// </summary>
        void GetAutoChartSession(Action<AutoCharting> onResult, Action<ErrorDTO> onError);

        /// <summary>
        /// Gets the economic calendar for a period
        /// </summary>
        /// <param name="onResult">The on result.</param>
        /// <param name="onError">The on error.</param>
        void GetEconomicCalendarForPeriod(DateTime startDate, DateTime endDate, Action<EconomicCalendarData[]> onResult, Action<ErrorDTO> onError);

        #region Research methods

        /// <summary>
        ///     Gets the technical analysis
        /// </summary>
        void GetTechnicalAnalysis(Action<TechnicalAnalysis[]> onResult, Action<ErrorDTO> onError);

        #endregion Research methods

        /// <summary>
        /// Reports only a true or false outcome to onResult, unlike the other members, which pass
        /// data. Failures go to onError as an ErrorDTO. Callers get nothing back from the call
        /// itself, so all handling must happen in the two callbacks.
        /// </summary>
        void AuthenticateWithDetails(Action<bool> onResult, Action<ErrorDTO> onError);
    }
}
