/*
 * Alert activity list. It loads stored alert messages from the message service and, unless
 * trading-system alerts go to their own window, loads those too. Two events add single messages on
 * the UI thread, and the trading-system one passes through the same setting check. Each live
 * addition is capped at MaxItemCount. Clearing empties both the grid and the service's store, and
 * OnClose releases both subscriptions.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public class AlertActivityListViewModel : ActivityMessageListViewModel
    {
        /// <summary>
        /// This limit is passed with every live addition; the initial fill through FillMessages
        /// does not pass it.
        /// </summary>
        internal const int MaxItemCount = 1000;

        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IMessageService _messageService;

        public AlertActivityListViewModel(
            IPropertyRegistry propertyRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IMessageService messageService,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            IFileSystem fileSystem,
            Func<ActivityMessageViewModel> getActivityMessageViewModel,
            IGridAware gridAware)
            : base(eventAggregator, terminalMessageVisitor, interactionService, localizationRegistry, fileSystem, gridAware, getActivityMessageViewModel)
        {
            _propertyRegistry = propertyRegistry;
            _messageService = messageService;

            EventAggregator.GetEvent<AlertActivityChangedEvent>().Subscribe(OnActivityChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Subscribe(OnTradingSystemActivityChanged, ThreadOption.UIThread);

            // The fill runs after the subscriptions are in place, so the first load happens inside
            // the constructor.
            FillMessages();
        }

        private void OnTradingSystemActivityChanged(AlertMessage message)
        {
            // The setting is read on every event, so switching it affects only messages that
            // arrive afterwards; rows already shown stay until the next reload.
            if (!_propertyRegistry.Properties.GlobalSettings.UseTradingSystemAlertsWindow)
                OnActivityChanged(message);
        }

        protected override void OnClearMessages()
        {
            base.OnClearMessages();
            // Local rows go first, then the service is asked to clear its stored alert messages,
            // which GetData reads on each fill.
            _messageService.ClearAlertActivityMessages();
        }

        protected override IEnumerable<Message> GetData()
        {
            var alertMessages = _messageService.GetAlertActivityMessages();

            if (!_propertyRegistry.Properties.GlobalSettings.UseTradingSystemAlertsWindow)
                return alertMessages.Concat(_messageService.GetTradingSystemsAlertsMessages());
            return alertMessages;
        }

        protected override void OnActivityChanged(Message message) 
            => Items.Add(CreateMessageModel(message), MaxItemCount);

        public override void OnClose()
        {
            base.OnClose();
            EventAggregator.GetEvent<AlertActivityChangedEvent>().Unsubscribe(OnActivityChanged);
            EventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Unsubscribe(OnTradingSystemActivityChanged);
        }
    }
}
