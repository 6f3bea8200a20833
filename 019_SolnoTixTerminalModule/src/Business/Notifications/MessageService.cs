namespace SolnoTix.TerminalModule.Business.Notifications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Collections;
    using IxneDor.Helpers;
    using IxneDor.Logging;
    using GALVENO.Services.Core;
    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Storage;

    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.SessionManagement;
    using SolnoTix.TerminalModule.Business.Events;
    using SolnoTix.TerminalModule.Business.Notifications.Messages;

    using Prism.Events;

    /// <summary>
    /// Notification service.
    /// </summary>
    public class MessageService : RunnableServiceBase, IMessageService
    {
        /// <summary>
        /// Items count limit for events collection.
        /// </summary>
        private const int MaxItemCount = 1000;

        /// <summary>
        /// Items count limit for saved messages.
        /// </summary>
        private const int MaxSavedItemCount = 200;

        #region Fields

        /// <summary>
        /// Server registry.
        /// </summary>
        private readonly IServerRegistry _serverRegistry;

        /// <summary>
        /// Storage service.
        /// </summary>
        private readonly IStorageService _storageService;

        /// <summary>
        /// <see cref="ActivityListsReloadedEvent"/>
        /// </summary>
        private readonly ActivityListsReloadedEvent _activitiesReloadedEvent;

        /// <summary>
        /// Part of alert activity messages file name.
        /// </summary>
        internal const string AlertActivityFileNamePostfix = "-AlertActivity";

        /// <summary>
        /// Part of trading activity messages file name.
        /// </summary>
        internal const string TradingActivityFileNamePostfix = "-TradingActivityMessages";

        /// <summary>
        /// Part of trading systems alert activity messages file name.
        /// </summary>
        internal const string TradingSystemsAlertsActivityFileNamePostfix = "-TradingSystemsAlertsActivityMessages";
        
        /// <summary>
        /// Each list holds one notice type for the current server only; SaveMessages writes it out
        /// and then empties it, and LoadMessages appends to it, so the list is expected to be empty
        /// before a load.
        /// </summary>
        private readonly List<Message> _alertActivityMessages = new List<Message>();
        private readonly List<Message> _tradingActivityMessages = new List<Message>();
        private readonly List<Message> _tradingSystemsAlertsActivityMessages = new List<Message>();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageService"/> class.
        /// </summary>
        public MessageService(
            IEventAggregator eventAggregator,
            IStorageService storageService,
            ILogger logger,
            IServerRegistry serverRegistry,
            ISession session)
            : base(logger)
        {
            _storageService = storageService;
            _serverRegistry = serverRegistry;

            // Prism events subscribed here with the default options keep only a weak reference to
            // the handler, so this service must be held elsewhere for these handlers to keep
            // firing.
            eventAggregator.GetEvent<AlertActivityChangedEvent>().Subscribe(OnAlertActivityChanged);

            eventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Subscribe(OnTradingSystemsAlertActivityChanged);

            eventAggregator.GetEvent<TradingActivityChangedEvent>().Subscribe(OnTradingActivityChanged);

            eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged);

            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);

            _activitiesReloadedEvent = eventAggregator.GetEvent<ActivityListsReloadedEvent>();

            // If the session was already initialized before this service was built, the status
            // event has passed, so the saved notices are loaded here instead.
            if (session.Status == SessionStatus.LoggedIn)
            {
                LoadMessages();
            }
        }

        private string CurrentServerName
        {
            get
            {
                // File names depend on the server current at call time, so a save after the server
                // changes goes to the new server's files.
                return _serverRegistry.CurrentServer.Name;
            }
        }

        private string AlertActivityFileName
        {
            get
            {
                return this.CurrentServerName + AlertActivityFileNamePostfix;
            }
        }

        private string TradingActivityFileName
        {
            get
            {
                return this.CurrentServerName + TradingActivityFileNamePostfix;
            }
        }

        private string TradingSystemsAlertsActivityFileName
        {
            get
            {
                return this.CurrentServerName + TradingSystemsAlertsActivityFileNamePostfix;
            }
        }

        #region IMessageService members
        
        /// <summary>
        /// Gets alert activity messages.
        /// </summary>
        /// <returns>Activity messages.</returns>
        public Message[] GetAlertActivityMessages()
        {
            return _alertActivityMessages.ToArray();
        }

        /// <summary>
        /// Gets trading activity messages.
        /// </summary>
        /// <returns>Activity messages.</returns>
        public Message[] GetTradingActivityMessages()
        {
            return _tradingActivityMessages.ToArray();
        }

        /// <summary>
        /// Gets trading systems alerts messages.
        /// </summary>
        /// <returns>Activity messages.</returns>
        public TradingSystemAlertMessage[] GetTradingSystemsAlertsMessages()
        {
            // The cast throws if any item in this list is not a TradingSystemAlertMessage; only
            // OnTradingSystemsAlertActivityChanged and LoadMessages add to it.
            return _tradingSystemsAlertsActivityMessages.Cast<TradingSystemAlertMessage>().ToArray();
        }

        /// <summary>
        /// Clears all alert activities.
        /// </summary>
        public void ClearAlertActivityMessages()
        {
            _alertActivityMessages.Clear();
            _storageService.DeleteFile(this.AlertActivityFileName, FolderType.Secure);
        }

        /// <summary>
        /// Clears all trading system alerts.
        /// </summary>
        public void ClearTradingSystemsAlertsMessages()
        {
            _tradingSystemsAlertsActivityMessages.Clear();
            _storageService.DeleteFile(this.TradingSystemsAlertsActivityFileName, FolderType.Secure);
        }

        /// <summary>
        /// Clears all trading activities.
        /// </summary>
        public void ClearTradingActivityMessages()
        {
            _tradingActivityMessages.Clear();
            _storageService.DeleteFile(this.TradingActivityFileName, FolderType.Secure);
        }
        
        #endregion

        /// <summary>
        /// Occurs when <see cref="ClientAccountChangedEvent"/> is fired.
        /// </summary>
        private void OnClientAccountChanged(EventArgs args)
        {
            // The lists are cleared before saving, so the three files are overwritten with empty
            // arrays and the new account starts with no notices.
            this.ClearMessages();
            this.SaveMessages();
            // Published with no payload so listeners read the emptied lists again.
            _activitiesReloadedEvent.Publish(null);
        }

        /// <summary>
        /// Occurs when trading activity changed.
        /// </summary>
        private void OnTradingActivityChanged(Message message)
        {
            // Unlike the alert list, this list has no count limit while the session runs; only
            // saving trims it to MaxSavedItemCount.
            _tradingActivityMessages.Add(message);
        }

        /// <summary>
        /// Occurs when alert activity changed.
        /// </summary>
        private void OnAlertActivityChanged(Message message)
        {
            // Add with a limit comes from IxneDor.Collections; MaxItemCount caps this list at
            // 1000 items.
            _alertActivityMessages.Add(message, MaxItemCount);
        }

        /// <summary>
        /// Occurs when trading systems alert activity changed.
        /// </summary>
        /// <param name="message">Alert message.</param>
        private void OnTradingSystemsAlertActivityChanged(TradingSystemAlertMessage message)
        {
            _tradingSystemsAlertsActivityMessages.Add(message);
        }

        /// <summary>
        /// Occurs when session status changed.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                SaveMessages();
            }
            else if (args.NewStatus == SessionStatus.LoggedIn)
            {
                LoadMessages();
            }
        }

        /// <summary>
        /// Saves messages to file.
        /// </summary>
        private void SaveMessages()
        {
            // Each save also clears its list, so after this call all three lists are empty.
            SaveMessages(_alertActivityMessages, this.AlertActivityFileName);
            SaveMessages(_tradingActivityMessages, this.TradingActivityFileName);
            SaveMessages(_tradingSystemsAlertsActivityMessages, this.TradingSystemsAlertsActivityFileName);

        }

        /// <summary>
        /// Clears messages lists.
        /// </summary>
        private void ClearMessages()
        {
            _tradingActivityMessages.Clear();
            _alertActivityMessages.Clear();
            _tradingSystemsAlertsActivityMessages.Clear();
        }

        /// <summary>
        /// Loads messages from files.
        /// </summary>
        private void LoadMessages()
        {
            LoadMessages(_tradingActivityMessages, this.TradingActivityFileName);
            LoadMessages(_alertActivityMessages, this.AlertActivityFileName);
            LoadMessages(_tradingSystemsAlertsActivityMessages, this.TradingSystemsAlertsActivityFileName);
        }

        /// <summary>
        /// Loads messages from file.
        /// </summary>
        /// <param name="destination">Destination list.</param>
        /// <param name="fileName">File name.</param>
        private void LoadMessages(List<Message> destination, string fileName)
        {
            try
            {
                // A missing or unreadable file is caught and logged, and the list keeps whatever
                // it held.
                var data = _storageService.LoadText(fileName, FolderType.Secure);
                // A null result from deserialization adds nothing.
                var msgs = data.ToObject<Message[]>();
                if (msgs != null)
                {
                    destination.AddRange(msgs);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error load data {0} {1}", fileName, ex);
            }
        }

        /// <summary>
        /// Saves messages to alert file. Messages will be cleared after save.
        /// </summary>
        /// <param name="messages">Messages for save.</param>
        /// <param name="fileName">File name.</param>
        private void SaveMessages(List<Message> messages, string fileName)
        {
            try
            {
                // Only the newest MaxSavedItemCount items are kept: with 350 items, the first 150
                // are skipped and 200 are written.
                var data = (messages.Count <= MaxSavedItemCount ? messages.ToArray() : messages.Skip(messages.Count - MaxSavedItemCount).ToArray()).ToXml();
                _storageService.SaveText(fileName, FolderType.Secure, data);
            }
            catch (Exception ex)
            {
                Logger.Error("Error save data {0} {1}", fileName, ex);
            }
            finally
            {
                // Runs even when saving fails, so notices that could not be written are still
                // dropped from memory.
                messages.Clear();
            }
        }
    }
}
