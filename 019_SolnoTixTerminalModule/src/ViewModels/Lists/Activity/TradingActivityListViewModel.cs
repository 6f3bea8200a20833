/*
 * Shows trading activity messages in a list. The constructor subscribes to
 * TradingActivityChangedEvent and fills the list, GetData supplies the messages from the message
 * service, and OnClose unsubscribes. Clearing the list also clears the trading activity messages
 * the service holds.
 */
using System;
using System.Collections.Generic;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public class TradingActivityListViewModel : ActivityMessageListViewModel
    {
        private readonly IMessageService _messageService;

        public TradingActivityListViewModel(
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IMessageService messageService,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            IFileSystem fileSystem,
            IGridAware gridAware,
            Func<ActivityMessageViewModel> getActivityMessageViewModel) :

            base(eventAggregator, terminalMessageVisitor, interactionService, localizationRegistry, fileSystem, gridAware, getActivityMessageViewModel)
        {
            _messageService = messageService;

            // The handler is delivered on the UI thread, so it can update the bound list directly.
            EventAggregator.GetEvent<TradingActivityChangedEvent>().Subscribe(OnActivityChanged, ThreadOption.UIThread);

            FillMessages();
        }

        protected override IEnumerable<Message> GetData()
        {
            return _messageService.GetTradingActivityMessages();
        }

        public override void OnClose()
        {
            base.OnClose();

            // Without this unsubscribe, the event aggregator would keep delivering activity
            // changes to this list after it is closed.
            EventAggregator.GetEvent<TradingActivityChangedEvent>().Unsubscribe(OnActivityChanged);
        }

        protected override void OnClearMessages()
        {
            base.OnClearMessages();

            // Base handling runs first. The service's stored trading activity messages are then
            // cleared as well.
            _messageService.ClearTradingActivityMessages();
        }
    }
}
