using GALVENO.UI.Core;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance.Counters;

namespace GoogleAnalytics.Services
{
    /// <summary>
    /// The google analytics facade.
    /// </summary>
	public interface IGoogleAnalyticsFacade
    {
        /// <summary>
        /// The track view.
        /// </summary>
        /// <param name="viewType">
        /// The view type.
        /// </param>
        void TrackView(ViewType viewType);

        /// <summary>
        /// The start session.
        /// </summary>
        /// <param name="userName">
        /// The user name.
        /// </param>
        void StartSession(string userName);

        /// <summary>
        /// The end session.
        /// </summary>
        void EndSession();

		/// <summary>
		/// The track event.
		/// </summary>
		/// <param name="action">
		/// The action.
		/// </param>
		/// <param name="label">
		/// The label.
		/// </param>
		void TrackEvent(EventActions action, string label = null);

        /// <summary>
        /// The track trading.
        /// </summary>
        /// <param name="action">
        /// The action.
        /// </param>
        /// <param name="origin">
        /// The origin.
        /// </param>
		void TrackTrading(TradingEventAction action, string origin);

        /// <summary>
        /// The track exception.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="isFatal">
        /// The is fatal.
        /// </param>
        void TrackException(string message, bool isFatal);

        /// <summary>
        /// The track timing.
        /// </summary>
        /// <param name="timing">
        /// The timing.
        /// </param>
        /// <param name="timingCategory">
        /// The timing category.
        /// </param>
        /// <param name="milliseconds">
        /// The milliseconds.
        /// </param>
        void TrackTiming(object timing, PerformanceCounterType timingCategory, long milliseconds);
    }
}
