/*
 * Turns a close-type message into one line of localized text. It writes the title looked up from
 * the message's own key, then the market name, a buy or sell label, the formatted amount and the
 * ticket id.
 */
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public class CloseMessageBuilder : TradeMessageBuilder, ICloseMessageBuilder
    {
        public CloseMessageBuilder(SolnoTix.Services.Localization.ITraderLocalizationRegistry localizationRegistry, SolnoTix.Interfaces.IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
        {
        }

        public string Build(CloseMessage message)
        {
            // IsBuy picks the buy or sell key, and each value follows its localized label, giving
            // the shape "Title: Market name, Buy, Amount n, Id ticket".
            return GetString(message.MessageTitleKey) + ": " + GetString(TradeMessage.MarketKey) + " " + message.MarketName + ", " + GetString(message.IsBuy ? TradeMessage.BuyKey : TradeMessage.SellKey) + ", " + GetString(TradeMessage.AmountKey) + " " + DataFormatter.FormatAmount(message.Amount) + ", " + GetString(IdKey) + " " + message.TicketId;
        }
    }
}
