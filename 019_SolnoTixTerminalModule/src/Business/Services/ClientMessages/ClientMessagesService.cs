using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using SolnoTix.Services.SessionManagement;
using System;
using System.Collections.Generic;

namespace SolnoTix.TerminalModule.Business.Services.ClientMessages
{
    /// <summary>
    /// Client Message Service, used to store and send client messages
    /// </summary>
    public class ClientMessagesService : IClientMessagesService
    {
        #region Fields

        private readonly IQueueFacade _queueFacade;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISessionManager _sessionManager;

        /// <summary>
        /// Holds the current messages. SetMessages replaces the whole list, and AcceptMessage
        /// removes single entries once the reply completes.
        /// </summary>
        private readonly List<ClientMessage> _messages = new List<ClientMessage>();
       

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ClientMessagessService class.
        /// </summary>
        /// <param name="queueFacade">The queue facade.</param>
        /// <param name="eventAggregator">The event aggregator instance.</param>
        /// <param name="sessionManager">The <see cref="ISessionManager"/> instance.</param>
        /// <exception cref="ArgumentNullException"><c>queueFacade</c>is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><c>eventAggregator</c>is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><c>sessionManager</c>is <c>null</c>.</exception>
        public ClientMessagesService(IQueueFacade queueFacade, [NotNull] IEventAggregator eventAggregator, [NotNull] ISessionManager sessionManager)
        {
            if (queueFacade == null)
            {
                throw new ArgumentNullException("queueFacade");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (sessionManager == null)
            {
                throw new ArgumentNullException("sessionManager");
            }

            _queueFacade = queueFacade;
            _eventAggregator = eventAggregator;
            _sessionManager = sessionManager;

            _eventAggregator.GetEvent<AccountChangingEvent>().Subscribe(OnTradingAccountChanging);
        }

        #endregion

        /// <summary>
        /// Sets the messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        public void SetMessages(ClientMessageDTO[] messages)
        {
            // The list is cleared first, so a null array leaves it empty rather than keeping older
            // messages.
            _messages.Clear();

            if (messages != null)
            {
                Array.ForEach(messages, o => _messages.Add(new ClientMessage(o)));
            }
        }

        /// <summary>
        /// Gets the messages.
        /// </summary>
        /// <returns></returns>
        public ClientMessage[] GetMessages()
        {
            // Returns a new array, so callers cannot change the list itself. The ClientMessage
            // objects are still shared.
            return _messages.ToArray();
        }

        /// <summary>
        /// Accepts the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AcceptMessage(ClientMessage message)
        {
            // The message leaves the list only when the reply callback runs, and until then
            // GetMessages still returns it. Removal is by reference, so pass an instance taken
            // from GetMessages.
            _queueFacade.ClientMessageReply(message.Id, message.IsTextResponseMessage, message.TextResponse, o => _messages.Remove(message));
        }

        /// <summary>
        /// On trading account changing.
        /// </summary>
        /// <param name="obj">The <see cref="AccountChangingEventArgs"/> instance containing the event data.</param>
        private void OnTradingAccountChanging(AccountChangingEventArgs obj)
        {
            // Only Real mode reloads, using the new active account's culture. In any other mode
            // the current messages stay.
            if (obj.AccountChangingMode == AccountChangingMode.Real)
            {
                _queueFacade.GetClientMessages(_sessionManager.ActiveClientAccount.CultureId, m => SetMessages(m.ClientCommunicationMessages));
            }
        }
    }
}
