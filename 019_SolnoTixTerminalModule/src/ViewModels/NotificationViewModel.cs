/*
 * Drives a single notification entry that can remove itself from the shared list it was created
 * with. When its message is a MasterTradeMessage, it rebuilds child entries for the accepted and
 * rejected sub-messages, and the sizes of those lists decide which sections are visible and
 * whether the entry counts as a master trade.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications;
using System;
using System.Collections.Generic;
using LightInject;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class NotificationViewModel : NotificationViewModelBase
    {
        /// <summary>
        /// The list is owned by the caller; this instance only removes itself from it.
        /// </summary>
        private readonly IList<NotificationViewModel> _list;

        private bool _isFirstShow = true;

        public List<NotificationViewModelBase> AcceptedMessages { get; set; }

        public bool IsAcceptedVisible
        {
            get { return AcceptedMessages.Count > 0; }
        }

        public List<NotificationViewModelBase> RejectedMessages { get; set; }

        public bool IsRejectedVisible
        {
            get { return RejectedMessages.Count > 0; }
        }

        public bool IsMasterTrade
        {
            get { return IsAcceptedVisible || IsRejectedVisible; }
        }

        #region IsFirstShow

        public bool IsFirstShow
        {
            get { return _isFirstShow; }
            set { Set(ref _isFirstShow, value, nameof(IsFirstShow)); }
        }
        #endregion

        /// <summary>
        /// Both child lists are rebuilt before the base class reacts to the new message; messages
        /// of any other type leave the lists as they were.
        /// </summary>
        protected override void OnMessageChanged()
        {
            if (Message is MasterTradeMessage)
            {
                var newMessage = Message as MasterTradeMessage;

                UpdateMessages(AcceptedMessages, newMessage.AcceptedMessages);
                UpdateMessages(RejectedMessages, newMessage.RejectedMessages);
            }

            base.OnMessageChanged();
        }

        public IDelegateCommand RemoveCommand { get; private set; }

        /// <summary>
        /// A null list is rejected. The visitor is resolved by the LightInject service name "Title"
        /// and is also passed to every child entry.
        /// </summary>
        public NotificationViewModel(IList<NotificationViewModel> list, [Inject("Title")]ITerminalMessageVisitor terminalTitleVisitor)
            : base(terminalTitleVisitor)
        {
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            AcceptedMessages = new List<NotificationViewModelBase>();
            RejectedMessages = new List<NotificationViewModelBase>();

            _list = list;
            RemoveCommand = new DelegateCommandEx(RemoveExecuted);
        }

        /// <summary>
        /// Removal is guarded by Contains, so running the command twice has no further effect.
        /// </summary>
        private void RemoveExecuted()
        {
            if (_list.Contains(this))
            {
                _list.Remove(this);
            }
        }

        /// <summary>
        /// The list is cleared first, then one base view model is added per message. A null message
        /// array makes Array.ForEach throw ArgumentNullException after the clear.
        /// </summary>
        private void UpdateMessages(List<NotificationViewModelBase> messages, Message[] newMessages)
        {
            messages.Clear();
            Array.ForEach(newMessages, m => messages.Add(new NotificationViewModelBase(TerminalTitleVisitor) { Message = m }));
        }
    }
}
