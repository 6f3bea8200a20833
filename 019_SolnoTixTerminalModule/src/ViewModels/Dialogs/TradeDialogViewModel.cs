/*
 * Base for trade dialogs that show errors from order submission. Each error is kept as a Message
 * and rendered through the terminal message visitor into the base dialog's error display. On a
 * language change every stored Message is rendered again and ErrorText is re-raised. The
 * OnSubmitError overloads first publish a notification through the event aggregator, then show the
 * message it returns.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications.Messages;
using Prism.Events;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Business.Notifications;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public abstract class TradeDialogViewModel : AdvancedAsyncDialogViewModel, ITradeDialogViewModel
    {
        private readonly ITerminalMessageVisitor _terminalMessageVisitor;

        /// <summary>
        /// Kept so the errors can be re-rendered after a language change. Each ShowError call
        /// appends one entry.
        /// </summary>
        internal List<Message> ErrorMessages { get; }

        protected TradeDialogViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor)
            : base(localizationRegistry, eventAggregator)
        {
            _terminalMessageVisitor = terminalMessageVisitor;
            ErrorMessages = new List<Message>();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Re-renders every stored message in the new language without adding them to the list
            // a second time.
            ErrorMessages.ForEach(ShowErrorImpl);
            OnPropertyChanged(() => ErrorText);
        }

        protected virtual void OnSubmitError(ApiTradeOrderResponseDTO response)
        {
            // The notification is published to other listeners, and the same RedCardMessage
            // instance is then shown in this dialog.
            ShowError(EventAggregator.SendRedCardNotification(response));
        }

        protected virtual void OnSubmitError(SolnoTix.Services.DataObjects.ErrorDTO errorDto)
        {
            ShowError(EventAggregator.SendTradeErrorNotification(errorDto));
        }

        /// <summary>
        /// Public so callers can show a Message directly. It is stored first, so it also survives
        /// later language changes.
        /// </summary>
        public void ShowError(Message message)
        {
            ErrorMessages.Add(message);
            ShowErrorImpl(message);
        }
        
        private void ShowErrorImpl(Message message)
        {
            // The visitor turns the message into what the base ShowError accepts; that call goes
            // to the base class's own ShowError.
            base.ShowError(message.Accept(_terminalMessageVisitor));
        }
    }
}
