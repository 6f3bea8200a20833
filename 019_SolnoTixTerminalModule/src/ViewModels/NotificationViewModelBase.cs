using GALVENO.UI.ViewModels;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications;
using LightInject;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Generic View model for notification messages.
    /// </summary>
    /// <seealso cref="CI.UI.ViewModels.ViewModelBase" />
    public class NotificationViewModelBase : ViewModelBase
    {
        private string _messageText;
        private Message _message;

        protected ITerminalMessageVisitor TerminalTitleVisitor { get; }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        public string MessageText => _messageText;

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public Message Message
        {
            get { return _message; }
            set
            {
                Set(ref _message, value, OnMessageChanged);
                // The text is recomputed even when the same message is assigned again, which
                // RefreshFields relies on; a null message is not handled here.
                var text = value.Accept(TerminalTitleVisitor);
                // Change notification is raised here only when the text differs from the previous
                // one.
                if (Set(ref _messageText, text))
                {
                    OnPropertyChanged(nameof(MessageText));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationViewModelBase" /> class.
        /// </summary>
        /// <param name="terminalTitleVisitor"></param>
        public NotificationViewModelBase(
            [Inject("Title")] ITerminalMessageVisitor terminalTitleVisitor
        )
        {
            TerminalTitleVisitor = terminalTitleVisitor;
        }

        protected virtual void OnMessageChanged()
        {
        }

        public void RefreshFields()
        {
            // Reassigning the current message re-runs the title visitor so the text picks up
            // changes such as a new language.
            Message = Message;
        }
    }
}
