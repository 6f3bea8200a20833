/*
 * Formats the notification text for knockout orders and trades. Each Build overload gathers
 * display parts through CreateMessageResult, which looks up the market and decides whether lot
 * text is shown. For open messages only, it also computes and formats the knockout price with its
 * guaranteed or trailing marker. The overload then joins title, market, side, price, amount and
 * ticket id with commas, and the delete-order and close-trade overloads leave the price out.
 */
using IxneDor.Helpers;
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;


namespace SolnoTix.Services.Notifications.Messages.Builders
{

    #region using

    #endregion

	public class KnockoutMessageBuilder : TradeMessageBuilder, IKnockoutMessageBuilder
	{
	    #region fields

	    private readonly ISession _session;
	    private readonly IMarketsService _marketsService;
	    /// <summary>
	    /// Decimal places used when formatting the computed knockout price, regardless of the
	    /// market's own price precision.
	    /// </summary>
	    private const int KnockoutDecimalPlacesFormat = 1;

	    #endregion

        #region constructors

	    public KnockoutMessageBuilder(ISession session, ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter,
			IMarketsService marketsService)
            : base(localizationRegistry, dataFormatter)
		{
            _session = session;
            _marketsService = marketsService;
		}

		#endregion

		/// <summary>
		/// Example: on an FX market with ShowKOLots on, Lots becomes a space plus the localized
		/// lots text, appended straight after the amount. Because &amp;&amp; binds tighter than ||,
		/// IsForexJp alone shows lots on any market.
		/// </summary>
		private KoMessageResult CreateMessageResult(IKnockoutMessage message)
		{
            var marketInfo = _marketsService.GetMarket(message.MarketId);

            var isShowLots = _session.ServerSettings.IsForexJp 
                || _session.ServerSettings.ShowKOLots && marketInfo.IsFxMarket;

		    var result =
		        new KoMessageResult
		            {
		                Lots = isShowLots ? " " + GetString(message.LotsKey) : null,
		                MarketName = marketInfo.GetMarketNameWithKnockoutLevel(message.KnockoutLevel),
		            };

		    // Only open messages carry an open rate, so other messages get no PriceDescription.
		    // Overloads that print it then concatenate null, which yields an empty segment.
		    var openMessage = message as OpenMessage;
		    if (openMessage == null)
		    {
		        return result;
		    }

			var koLevel = Calculator.ComputeKnockoutPrice(marketInfo, message.KnockoutLevel, openMessage.OpenRate);

            var koLevelString = DataFormatter.FormatPrice(koLevel, KnockoutDecimalPlacesFormat, openMessage.IsFxMarket);

			// The marker is appended before the text goes to GetLtrMarkedString, so the marking
			// covers price and marker as one string.
			result.PriceDescription = LocalizationRegistry.CurrentProvider.GetLtrMarkedString(koLevelString + GetGuaranteedValue(message));

		    return result;
		}

        /// <summary>
        /// The side label is fixed per overload rather than read from the message.
        /// </summary>
        public string Build(KnockoutNewOrderMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " + data.MarketName + ", "
            	+ GetString("TradeMessage_Sell") + ", "
				+ data.PriceDescription + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots + ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		/// <summary>
		/// Same layout as the other overloads, but with no price segment.
		/// </summary>
		public string Build(KnockoutDeleteOrderMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " + data.MarketName + ", "
            	+ GetString("TradeMessage_Sell") + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots+ ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		/// <summary>
		/// Like the delete-order text, this shows no price.
		/// </summary>
		public string Build(KnockoutCloseTradeMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " + data.MarketName + ", "
            	+ GetString("TradeMessage_Sell") + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots + ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		public string Build(KnockoutNewTradeMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " + data.MarketName + ", "
            	+ GetString("TradeMessage_Buy") + ", "
            	+ data.PriceDescription + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots + ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		public string Build(KnockoutUpdateOrderMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " + data.MarketName + ", "
            	+ GetString("TradeMessage_Sell") + ", "
            	+ data.PriceDescription + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots + ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		public string Build(KnockoutUpdateTradeMessage message)
        {
            var data = CreateMessageResult(message);

			return
            	GetString(message.MessageTitleKey) + ": "
            	+ GetString("TradeMessagee_Market") + " " +  data.MarketName + ", "
            	+ GetString("TradeMessage_Buy") + ", "
            	+ data.PriceDescription + ", "
            	+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + data.Lots + ", "
				+ GetString(IdKey) + " " + message.TicketId;
		}

		/// <summary>
		/// A trailing order takes precedence over a guaranteed one; non-open messages and plain
		/// orders add nothing.
		/// </summary>
		private string GetGuaranteedValue(IKnockoutMessage message)
		{
			var  openMessage = message as OpenMessage;
			if (openMessage == null)
				return string.Empty;

			if (openMessage.IsTrailingOrder)
				return OrdersLocalizationsHelper.TrailingStopOrderShort(LocalizationRegistry);

			if(!openMessage.IsGuaranteedOrder)
				return string.Empty;

			return StringUtility.WrapWithBrackets(GetString("Chart_Balloons_GuaranteedStop"));
		}

	    #region sub types

	    /// <summary>
	    /// Per-message display parts; Lots and PriceDescription may be null, which concatenates as
	    /// empty text.
	    /// </summary>
	    private struct KoMessageResult
	    {
	        public string Lots { get; set; }
	        public string MarketName { get; set; }
	        public string PriceDescription { get; set; }
	    }

	    #endregion
	}
}
