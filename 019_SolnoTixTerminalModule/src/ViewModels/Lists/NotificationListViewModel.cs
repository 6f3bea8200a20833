/*
 * Collects popup notifications for trading activity, alerts and text notifications into the bound
 * Messages collection. The constructor subscribes to four event aggregator events on the UI
 * thread, so the collection is only changed there, and OnClose unsubscribes the same handlers.
 * Each incoming Message becomes a NotificationViewModel only while the global notifications
 * setting is enabled. A language change asks every existing item to refresh its fields.
 */
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using IxneDor.Collections;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using LightInject;
using Prism.Events;
using System;
using System.Collections.ObjectModel;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public class NotificationListViewModel : ViewModelBase
    {
        /// <summary>
        /// The same collection is handed to each NotificationViewModel it holds.
        /// </summary>
        private readonly ObservableCollection<NotificationViewModel> _messages =
            new ObservableCollection<NotificationViewModel>();

        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITerminalMessageVisitor _terminalTitleVisitor;

        public ObservableCollection<NotificationViewModel> Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// The visitor is resolved under the injection name "Title" and passed unchanged to every
        /// notification created here.
        /// </summary>
        public NotificationListViewModel(IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator, [Inject("Title")] ITerminalMessageVisitor terminalTitleVisitor)
        {
            if (propertyRegistry == null)
            {
                throw new ArgumentNullException("propertyRegistry");
            }
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            _propertyRegistry = propertyRegistry;
            _terminalTitleVisitor = terminalTitleVisitor;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<TradingActivityChangedEvent>()
                .Subscribe(OnActivityChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<AlertActivityChangedEvent>().Subscribe(OnActivityChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<TextNotificationEvent>().Subscribe(OnActivityChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Unsubscribes the same method groups the constructor subscribed, so the aggregator no
        /// longer calls into this instance after it is closed.
        /// </summary>
        public override void OnClose()
        {
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Unsubscribe(OnActivityChanged);
            _eventAggregator.GetEvent<AlertActivityChangedEvent>()
                .Unsubscribe(OnActivityChanged);
            _eventAggregator.GetEvent<TextNotificationEvent>().Unsubscribe(OnActivityChanged);
            base.OnClose();
        }

        /// <summary>
        /// The setting is read on every incoming message rather than cached, so toggling it takes
        /// effect from the next event.
        /// </summary>
        private bool IsPopupRequired
        {
            get { return _propertyRegistry.Properties.GlobalSettings.IsNotificationsEnabled; }
        }

        private void OnLocalizationChanged(EventArgs args)
        {
            _messages.ForEach(p => p.RefreshFields());
        }

        private void OnActivityChanged(Message message)
        {
            // While notifications are disabled, the message is dropped rather than kept for later.
            if (!IsPopupRequired)
            {
                return;
            }
            var alert = new NotificationViewModel(_messages, _terminalTitleVisitor);
            // The item joins the collection before its Message is assigned, so its content is
            // filled in after it is already listed.
            _messages.Add(alert);
            alert.Message = message;
        }
    }
}
