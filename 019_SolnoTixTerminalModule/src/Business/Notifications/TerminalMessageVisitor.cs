namespace SolnoTix.TerminalModule.Business.Notifications
{
    using System;

    using SolnoTix.Interfaces;

    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Localization;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.Services.Notifications.Messages.Builders;
    using SolnoTix.TerminalModule.Business.Notifications.Messages;
    using SolnoTix.TerminalModule.Business.Notifications.Messages.Builders;

    /// <summary>
    /// Message visitor.
    /// </summary>
    public class TerminalMessageVisitor : TitleVisitor, ITerminalMessageVisitor
    {
        /// <summary>
        /// Chart alert message builder.
        /// </summary>
        private readonly IChartAlertMessageBuilder _chartAlertMessageBuilder;

        /// <summary>
        /// Tick alert message builder.
        /// </summary>
        protected ITickAlertMessageBuilder TickAlertMessageBuilder { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalMessageVisitor"/> class.
        /// </summary>
        public TerminalMessageVisitor(
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IRedCardMessageBuilder redCardMessageBuilder,
            ICloseMessageBuilder closeMessageBuilder,
            IOpenMessageBuilder openMessageBuilder,
            IManagedTradeMessageBuilder managedTradeMessageBuilder,
            IMasterTradeMessageBuilder masterTradeMessageBuilder,
            IChartAlertMessageBuilder chartAlertMessageBuilder,
            ITickAlertMessageBuilder tickAlertMessageBuilder,
            IKnockoutMessageBuilder knockoutMessageBuilder)
            : base(localizationRegistry, dataFormatter, redCardMessageBuilder, closeMessageBuilder, openMessageBuilder, managedTradeMessageBuilder, masterTradeMessageBuilder, knockoutMessageBuilder)
        {
            // The chart builder is private because only VisitChartAlertMessage uses it; the tick
            // builder is protected so TerminalTitleVisitor can build titles.
            _chartAlertMessageBuilder = chartAlertMessageBuilder;
            TickAlertMessageBuilder = tickAlertMessageBuilder;
        }

        /// <summary>
        /// Visits <see cref="DmaRedCardMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public string VisitDmaRedCardMessage(DmaRedCardMessage message)
        {
            // The text is shown as it was stored and is not localized.
            return message.Text;
        }

        /// <summary>
        /// Visits <see cref="OrderReasonsMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public string VisitOrderReasonsMessage(OrderReasonsMessage message)
        {
            // Reason is an id looked up in the reasons list, not text.
            return LocalizationRegistry.GetLookupText(SystemLookupType.OrderStatusReason, message.Reason);
        }

        /// <summary>
        /// Visits <see cref="TextMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public string VisitTextMessage(TextMessage message)
        {
            return GetString(message.MessageKey);
        }

        /// <summary>
        /// Visits ChartAlertMessage.
        /// </summary>
        /// <param name="message">Alert message.</param>
        /// <returns>Localized string or the same as CurrentProvider.GetString.</returns>
        public virtual string VisitChartAlertMessage(ChartAlertMessage message)
        {
            return _chartAlertMessageBuilder.Build(message);
        }

        /// <summary>
        /// Visits <see cref="QuoteRejectedMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public virtual string VisitQuoteRejectedMessage(QuoteRejectedMessage message)
        {
            // The fixed rejected-quote text goes on the first line and the reason looked up from
            // ReasonId goes on the second.
            return GetString(QuoteRejectedMessage.QuoteRejectedMessageKey) + Environment.NewLine
                   + GetLookupText(SystemLookupType.QuoteStatusReason, message.ReasonId);
        }

        /// <summary>
        /// Visits TickAlertMessage.
        /// </summary>
        /// <param name="message">Alert message.</param>
        /// <returns>Localized string.</returns>
        public virtual string VisitTickAlertMessage(TickAlertMessage message)
        {
            return TickAlertMessageBuilder.BuildMessage(message);
        }

        /// <summary>
        /// Visits TradingSystemAlertMessage.
        /// </summary>
        /// <param name="message">Trading systems alert message.</param>
        /// <returns>Alert text.</returns>
        public virtual string VisitTradingSystemAlertMessage(TradingSystemAlertMessage message)
        {
            // The body is the raw alert text; the title visitor adds the adapter name in front of
            // it.
            return message.AlertText;
        }
    }
}
