/*
 * Formats the notification for an open order or trade as title, market, buy or sell, price, amount
 * and ticket id, separated by commas.
 */
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using SolnoTix.Services.Localization;

namespace SolnoTix.Services.Notifications.Messages.Builders
{

    #region using

    #endregion

    public class OpenMessageBuilder : TradeMessageBuilder, IOpenMessageBuilder
	{
	    #region constructors

		public OpenMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
		{
		}

	    #endregion

	    public string Build(OpenMessage message)
		{
			// Uses the message's own decimal places, unlike the knockout builder, which uses a
			// fixed one.
			string price = DataFormatter.FormatPrice(message.OpenRate, message.PriceDecimalPlaces, message.IsFxMarket);

			// The price and its guaranteed or trailing suffix are marked as one left-to-right
			// string.
			return
				GetString(message.MessageTitleKey) + ": "
				+ GetString("TradeMessagee_Market") + " " + message.MarketName + ", "
				+ GetString(message.IsBuy ? "TradeMessage_Buy" : "TradeMessage_Sell") + ", "
				+ LocalizationRegistry.CurrentProvider.GetLtrMarkedString(price + GetGuaranteedValue(message)) + ", "
				+ GetString("TradeMessage_Amount") + " " + DataFormatter.FormatAmount(message.Amount) + ", "
                + GetString(IdKey) + " " + message.TicketId;
		}

		/// <summary>
		/// Trailing wins over guaranteed; a guaranteed stop adds its localized label in brackets,
		/// and any other order adds nothing.
		/// </summary>
		private string GetGuaranteedValue(OpenMessage message)
		{
			if (message.IsTrailingOrder)
				return OrdersLocalizationsHelper.TrailingStopOrderShort(LocalizationRegistry);

			if(!message.IsGuaranteedOrder)
				return string.Empty;

			return StringUtility.WrapWithBrackets(GetString("Chart_Balloons_GuaranteedStop"));
		}
	}
}
