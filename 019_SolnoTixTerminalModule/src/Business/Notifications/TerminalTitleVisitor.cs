namespace SolnoTix.TerminalModule.Business.Notifications
{
    using SolnoTix.Interfaces;

    using SolnoTix.Services.Localization;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.Services.Notifications.Messages.Builders;
    using SolnoTix.TerminalModule.Business.Notifications.Messages;
    using SolnoTix.TerminalModule.Business.Notifications.Messages.Builders;

    using LightInject;

    /// <summary>
    /// Title visitor for alert notifications.
    /// </summary>
    public class TerminalTitleVisitor : TerminalMessageVisitor
    {
        #region Fields

        /// <summary>
        /// Default title visitor.
        /// </summary>
        private readonly IMessageVisitor _titleVisitor;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalTitleVisitor"/> class.
        /// </summary>
        public TerminalTitleVisitor(
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IRedCardMessageBuilder redCardMessageBuilder,
            ICloseMessageBuilder closeMessageBuilder,
            IOpenMessageBuilder openMessageBuilder,
            IManagedTradeMessageBuilder managedTradeMessageBuilder,
            IMasterTradeMessageBuilder masterTradeMessageBuilder,
            IChartAlertMessageBuilder chartAlertMessageBuilder,
            ITickAlertMessageBuilder tickAlertMessageBuilder,
            [Inject("Title")]IMessageVisitor titleVisitor,
            IKnockoutMessageBuilder knockoutMessageBuilder)
            : base(
              localizationRegistry,
              dataFormatter,
              redCardMessageBuilder,
              closeMessageBuilder,
              openMessageBuilder,
              managedTradeMessageBuilder,
              masterTradeMessageBuilder,
              chartAlertMessageBuilder,
              tickAlertMessageBuilder,
              knockoutMessageBuilder)
        {
            // Injected under the name "Title", so the registration must supply that named
            // IMessageVisitor.
            _titleVisitor = titleVisitor;
        }

        /// <summary>
        /// Visits <see cref="ErrorMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>The title from default localization.</returns>
        public override string VisitErrorMessage(ErrorMessage message)
        {
            // Error and red card titles come from the default title visitor, not from the builders
            // in the base class.
            return _titleVisitor.VisitErrorMessage(message);
        }

        /// <summary>
        /// Visits <see cref="RedCardMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>The same as <see cref="VisitErrorMessage"/>.</returns>
        public override string VisitRedCardMessage(RedCardMessage message)
        {
            return _titleVisitor.VisitRedCardMessage(message);
        }

        /// <summary>
        /// Visits <see cref="ManagedRedCardMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>The same as <see cref="VisitErrorMessage"/>.</returns>
        public override string VisitManagedRedCardMessage(ManagedRedCardMessage message)
        {
            return _titleVisitor.VisitManagedRedCardMessage(message);
        }

        /// <summary>
        /// Visits TickAlertMessage.
        /// </summary>
        /// <param name="message">Alert message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitTickAlertMessage(TickAlertMessage message)
        {
            // The tick alert title comes from BuildTitle, while the base visitor uses BuildMessage
            // for the body.
            return TickAlertMessageBuilder.BuildTitle(message);
        }

        /// <summary>
        /// Visits <see cref="NewMasterTradeMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitNewMasterTradeMessage(NewMasterTradeMessage message)
        {
            // All four master trade notices use the same BuildTitle call and differ only by
            // message type.
            return MasterTradeMessageBuilder.BuildTitle(message);
        }

        /// <summary>
        /// Visits <see cref="CancelMasterTradeMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitCancelMasterTradeMessage(CancelMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.BuildTitle(message);
        }

        /// <summary>
        /// Visits <see cref="CloseMasterTradeMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitCloseMasterTradeMessage(CloseMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.BuildTitle(message);
        }

        /// <summary>
        /// Visits <see cref="UpdateMasterTradeMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitUpdateMasterTradeMessage(UpdateMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.BuildTitle(message);
        }

        /// <summary>
        /// Visits <see cref="TradingSystemAlertMessage"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Localized string.</returns>
        public override string VisitTradingSystemAlertMessage(TradingSystemAlertMessage message)
        {
            // Example: adapter name "Trend" and text "Buy signal" give "Trend. Buy signal".
            return string.Format("{0}. {1}", message.AdapterName, message.AlertText);
        }
    }
}
