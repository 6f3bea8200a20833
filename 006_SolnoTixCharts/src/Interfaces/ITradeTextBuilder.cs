using System.Text;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Services.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface of the builder of the text for trade labels on the chart.
    /// </summary>
    public interface ITradeTextBuilder
    {
        /// <summary>
        /// Gets or sets data required information about the data being built.
        /// </summary>
        IDataInspectionProperties Properties
        {
            // Set before building text that depends on data inspection settings.
            get;
            set;
        }

        /// <summary>
        /// Gets the indicator name by the specified <see cref="IAlgorithmAdapter">algorithm adapter</see>.
        /// </summary>
        /// <param name="adapter">The algorithm adapter.</param>
        /// <returns>The indicator name.</returns>
        string GetIndicatorName(IAlgorithmAdapter adapter);

        /// <summary>
        /// Gets the text for the rate balloon.
        /// </summary>
        /// <param name="balloon">The rate balloon.</param>
        /// <returns>The text for the on <see cref="RateBalloon">rate balloon</see>.</returns>
        string GetRateBalloonText(RateBalloon balloon);

        /// <summary>
        /// Gets the alert text.
        /// </summary>
        /// <param name="isBuy">Indicates whether the alert is a buy alert or not</param>
        /// <param name="price"></param>
        /// <returns> The alert text.</returns>
        string GetAlertText(bool isBuy, decimal price);

        /// <summary>
        /// Gets the text for the <see cref="IOrderDetails">attached order</see> (short text).
        /// </summary>
        /// <param name="order">The attached order.</param>
        /// <returns>The short text for the <see cref="IOrderDetails">attached order</see>.</returns>
        string GetAttachedOrderShortText(IOrderDetails order);

        /// <summary>
        /// Gets the text for the <see cref="IOrderDetails">attached order</see>.
        /// </summary>
        /// <param name="order">The attached order.</param>
        /// <returns>The long text for the <see cref="IOrderDetails">attached order</see>.</returns>
        string GetAttachedOrderLongText(IOrderDetails order);

        /// <summary>
        /// Gets the text for the <see cref="IOrderDetails">stop or limit order</see> (short text).
        /// </summary>
        /// <param name="order">The stop or limit order.</param>
        /// <returns>The short text for the <see cref="IOrderDetails">stop or limit order</see>.</returns>
        string GetStopLimitShortText(IOrderDetails order);

        /// <summary>
        /// Gets the text for the <see cref="IOrderDetails">stop or limit order</see>.
        /// </summary>
        /// <param name="order">The stop or limit order.</param>
        /// <returns>The long text for the <see cref="IOrderDetails">stop or limit order</see>.</returns>
        string GetStopLimitLongText(IOrderDetails order);

        /// <summary>
        /// Gets the text for the <see cref="IPositionDetails">position</see>.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>The text for the <see cref="IPositionDetails">position</see>.</returns>
        string GetPositionText(IPositionDetails position);

        /// <summary>
        /// Gets the text for the <see cref="AmalgamatePositionDetails">amalgamated position</see>.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>The text for the <see cref="AmalgamatePositionDetails">amalgamated position</see>.
        /// </returns>
        string GetPositionText(AmalgamatePositionDetails position);

        /// <summary>
        /// Gets an indicator order text.
        /// </summary>
        /// <param name="order">The indicator order.</param>
        /// <returns>An indicator order text.</returns>
        StringBuilder GetIndicatorOrderText(IIndicatorOrder order);

        /// <summary>
        /// Gets the text for the current rate.
        /// </summary>
        /// <returns>The text for the current rate.</returns>
        string GetCurrentRateText();

        /// <summary>
        /// Gets the knockout level balloon text.
        /// </summary>
        /// <param name="balloon">The knockout level balloon.</param>
        /// <returns>The knockout level text.</returns>
        string GetKnockoutLevelBalloonText(KnockoutLevelBalloon balloon);
    }
}
