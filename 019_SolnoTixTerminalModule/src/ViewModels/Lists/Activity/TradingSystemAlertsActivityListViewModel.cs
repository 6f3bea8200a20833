/*
 * Lists trading system alert messages only while the global UseTradingSystemAlertsWindow setting
 * is on. On construction and on each ActivityListsReloadedEvent, FillMessages rebuilds the items
 * from the message service, or empties them when the setting is off. Each new alert from
 * TradingSystemAlertActivityChangedEvent is appended under the same check. CreateModel wraps every
 * message in a fresh view model from the injected factory. OnClose unsubscribes both handlers, and
 * clearing the list also clears the alerts the service stores.
 */
using System;
using System.Linq;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public class TradingSystemAlertsActivityListViewModel : MessageListViewModelBase<TradingSystemAlertMessageViewModel>
    {
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IMessageService _messageService;
        /// <summary>
        /// Called once per message, so each alert gets its own view model instance.
        /// </summary>
        private readonly Func<TradingSystemAlertMessageViewModel> _factoryTradingSystemAlertMessageViewModel;

        public TradingSystemAlertsActivityListViewModel(
            IPropertyRegistry propertyRegistry,

            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,

            IMessageService messageService,
            ITerminalMessageVisitor terminalMessageVisitor,
            IInteractionService interactionService,
            IFileSystem fileSystem,
            IGridAware gridAware,

            Func<TradingSystemAlertMessageViewModel> factoryTradingSystemAlertMessageViewModel) :

            base(localizationRegistry, eventAggregator, terminalMessageVisitor, interactionService, fileSystem, gridAware)
        {
            _propertyRegistry = propertyRegistry;
            _messageService = messageService;
            _factoryTradingSystemAlertMessageViewModel = factoryTradingSystemAlertMessageViewModel;

            // Both handlers run on the UI thread, so they change Items there.
            EventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Subscribe(OnAlert, ThreadOption.UIThread);
            EventAggregator.GetEvent<ActivityListsReloadedEvent>().Subscribe(OnActivityListsReloaded, ThreadOption.UIThread);

            FillMessages();
        }

        private void OnAlert(TradingSystemAlertMessage message)
        {
            // The setting is read again for each alert, so a change applies to the next alert. An
            // alert that arrives while the setting is off is not added here; it can only appear
            // later through FillMessages.
            if (_propertyRegistry.Properties.GlobalSettings.UseTradingSystemAlertsWindow)
            {
                Items.Add(CreateModel(message));
            }
            
        }

        protected override void OnClearMessages()
        {
            base.OnClearMessages();

            // Base handling runs first. The service's stored alerts are then cleared, so a later
            // reload does not bring them back.
            _messageService.ClearTradingSystemsAlertsMessages();
        }

        public override void OnClose()
        {
            base.OnClose();

            EventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Unsubscribe(OnAlert);
            // Both subscriptions made in the constructor are removed, so neither handler runs on a
            // closed list.
            EventAggregator.GetEvent<ActivityListsReloadedEvent>().Unsubscribe(OnActivityListsReloaded);
        }

        private void FillMessages()
        {
            if (_propertyRegistry.Properties.GlobalSettings.UseTradingSystemAlertsWindow)
            {
                // Every alert the service currently returns is wrapped by CreateModel before it is
                // put into Items.
                Items.Fill(_messageService.GetTradingSystemsAlertsMessages().Select(CreateModel));
            }
            else
            {
                // With the setting off, alerts already shown are removed, so turning the window
                // off and then reloading empties the list.
                Items.Clear();
            }
        }

        private TradingSystemAlertMessageViewModel CreateModel(TradingSystemAlertMessage message)
        {
            var viewModel = _factoryTradingSystemAlertMessageViewModel();
            viewModel.Message = message;

            return viewModel;
        }

        private void OnActivityListsReloaded(object obj)
        {
            // A reload re-reads the setting and the service's alerts from scratch.
            FillMessages();
        }
    }
}
