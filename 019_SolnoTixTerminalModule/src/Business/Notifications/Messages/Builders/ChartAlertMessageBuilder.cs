/*
 * Turns a chart alert message into multi-line, localized display text. ConditionMap links each of
 * seven chart alert conditions to an AlertMessage localization key. Build reads the date, market,
 * interval, chart object key, condition, price levels and optional comment from a
 * ChartAlertMessage and writes one labelled line for each, fetching each label through GetString.
 * The terminal message visitor reaches Build through VisitChartAlertMessage. Before writing the
 * text, Build may also overwrite the message's PriceLevels string, so the message itself changes
 * as well as the returned text.
 */
namespace SolnoTix.TerminalModule.Business.Notifications.Messages.Builders
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using SolnoTix.Interfaces;

    using SolnoTix.Charts.Alerts;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Charts.ViewModels;
    using SolnoTix.Services.Localization;
    using SolnoTix.Services.Notifications.Messages.Builders;

    /// <summary>
    /// Chart alert message builder.
    /// </summary>
    public class ChartAlertMessageBuilder : MessageBuilder, IChartAlertMessageBuilder
    {
        /// <summary>
        /// Dictionary for chart alert condition localization.
        /// </summary>
        private static readonly Dictionary<AlertCondition, string> ConditionMap = new Dictionary<AlertCondition, string>
                                                                                      {
                                                                                          {
                                                                                              AlertCondition.CrossesLevel,
                                                                                              AlertMessage.ConditionCrossedKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition.CrossesUnderLevel,
                                                                                              AlertMessage
                                                                                              .ConditionCrossedBelowKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition.CrossesOverLevel,
                                                                                              AlertMessage
                                                                                              .ConditionCrossedAboveKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition.GreaterThenLevel,
                                                                                              AlertMessage
                                                                                              .ConditionHigherKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition
                                                                                              .GreaterOrEqualToLevel,
                                                                                              AlertMessage
                                                                                              .ConditionHigherOrEqualKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition.LessThanLevel,
                                                                                              AlertMessage
                                                                                              .ConditionLowerKey
                                                                                          },
                                                                                          {
                                                                                              AlertCondition
                                                                                              .LessOrEqualToLevel,
                                                                                              AlertMessage
                                                                                              .ConditionLowerOrEqualKey
                                                                                          }
                                                                                      };

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAlertMessageBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">
        /// Localization registry.
        /// </param>
        /// <param name="dataFormatter"> Data formatter.</param>
        public ChartAlertMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
        {
        }

        /// <summary>
        /// Build chart alert message.
        /// </summary>
        /// <param name="message">
        /// Chart alert message.
        /// </param>
        /// <returns>
        /// Message text.
        /// </returns>
        public string Build(ChartAlertMessage message)
        {
            // DecimalPriceLevels is get-only and set only by the market-based constructor, so a
            // message built with the parameterless constructor has null here. For such a message,
            // Build keeps whatever PriceLevels string it already carries. The decimals are
            // XmlIgnore'd, while PriceLevels is an ordinary property.
            if (message.DecimalPriceLevels != null)
            {
                // Each level is formatted against the message's market and the results are joined
                // with a comma and space. Three levels give "a, b, c", and an empty array gives an
                // empty string. The result is written back onto the message, so the text stays
                // with it after the decimals are gone.
                message.PriceLevels = string.Join(", ", message.DecimalPriceLevels.Select(p => GetPrice(p, message.Market)));
            }

            // Each part is written as "<localized label>: <value>", giving four lines, or five
            // when a comment is present.
            var builder = new StringBuilder();
            builder.AppendLine(GetString(AlertMessage.DateTimeKey) + ": " + DataFormatter.FormatDate(message.Date));
            // The chart line puts the market name and the localized interval name, built from the
            // type and span, after one space.
            builder.AppendLine(GetString(ChartAlertMessage.ChartKey) + ": " + message.MarketName + " "
                               + IntervalTypeExtensions.GetIntervalName(LocalizationRegistry, message.IntervalType, message.IntervalSpan));
            // ObjectTypeKey is itself a localization key, chosen from the chart object's type in
            // the message constructor, so it is passed to GetString rather than shown raw.
            builder.AppendLine(GetString(ChartAlertMessage.ObjectKey) + ": " + GetString(message.ObjectTypeKey));
            // The indexer throws KeyNotFoundException for any AlertCondition outside the seven
            // mapped entries. If PriceLevels is null, the line ends with a trailing space. Append
            // is used instead of AppendLine, so the text ends here with no newline when there is
            // no comment.
            builder.Append(GetString(AlertMessage.AlertKey) + ": " + GetString(ConditionMap[message.AlertCondition]) + " " + message.PriceLevels);
            // Both a null comment and an empty one leave out the comment line entirely.
            if (!string.IsNullOrEmpty(message.AlertComment))
            {
                // This ends the alert line, which was left open above, so the comment begins on
                // its own line.
                builder.AppendLine();
                // Unlike the alert line, the comment line ends with a newline, so text that
                // includes a comment finishes with a line break.
                builder.AppendLine(GetString(AlertMessage.CommentKey) + ": " + message.AlertComment);
            }

            return builder.ToString();
        }
    }
}
