/*
 * Builds localized text for a triggered tick alert. BuildTitle composes a one-line condition from
 * the market name, the localized direction and condition, and the price formatted for that market.
 * BuildMessage places that title between the alert date line and the triggered-date line.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Notifications.Messages.Builders;

namespace SolnoTix.TerminalModule.Business.Notifications.Messages.Builders
{
    public class TickAlertMessageBuilder : MessageBuilder, ITickAlertMessageBuilder
    {
        internal const string KeyTextPrice = "Text_Price";
        internal const string KeyTriggeredalertviewThan = "TriggeredAlertView_Than";

        private readonly IMarketsService _marketsService;

        public TickAlertMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, IMarketsService marketsService)
            : base(localizationRegistry, dataFormatter)
        {
            _marketsService = marketsService;
        }

        public string BuildMessage(TickAlertMessage message)
        {
            return $"{GetString(AlertMessage.DateTimeKey)} {message.Date}\n{GetString(AlertMessage.AlertKey)}: {BuildTitle(message)}\n{GetString("TriggeredAlertView_AlertTriggered")} {DataFormatter.FormatDate(message.TriggeredDate)}";
        }

        public string BuildTitle(TickAlertMessage message)
        {
            // The comment part is appended only when the comment is not blank, on its own line
            // after the label; without a comment, the title ends in a trailing space.
            return $"{message.MarketName} {GetString(message.Direction)} {GetString(KeyTextPrice)} {GetString(message.ConditionType)} {GetString(KeyTriggeredalertviewThan)} {GetPrice(message.Price, _marketsService.GetMarket(message.MarketId))} {(string.IsNullOrWhiteSpace(message.Comment) ? string.Empty : "\n" + GetString(AlertMessage.CommentKey) + " : " + message.Comment)}";
        }
    }
}
