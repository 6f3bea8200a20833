/*
 * Wraps a notification Message for display in an activity list, keeping a formatted date string
 * that is rebuilt whenever a message is assigned or the UI language changes. Assigning Message
 * runs SetData, which subclasses override to fill MessageText and other display fields; LastAdded
 * is a bindable flag with no logic of its own.
 */
using SolnoTix.Services.Notifications.Messages;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public class MessageViewModel : LocalizableObject
    {
        private readonly SolnoTix.Interfaces.IDataFormatter _dataFormatter;
        private bool _lastAdded;
        private string _messageDateValue;
        private Message _message;
        private string _messageText;

        public bool LastAdded
        {
            get { return _lastAdded; }
            set { Set(ref _lastAdded, value, "LastAdded"); }
        }

        public string MessageDateValue
        {
            get { return _messageDateValue; }
            private set { Set(ref _messageDateValue, value, "MessageDateValue"); }
        }

        public DateTime MessageDate
        {
            get { return _message.Date; }
        }

        public Message Message
        {
            get { return _message; }
            set
            {
                // The field is assigned directly rather than through Set, so no change
                // notification is raised for Message itself; the derived strings written in
                // SetData carry the update to bindings.
                _message = value;
                SetData();
            }
        }

        public string MessageText
        {
            get { return _messageText; }
            protected set { Set(ref _messageText, value, "MessageText"); }
        }

        public MessageViewModel(SolnoTix.Interfaces.IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }
            _dataFormatter = dataFormatter;
        }

        /// <summary>
        /// Re-running SetData after the base handler has the formatter produce the date again,
        /// together with any text an override builds, under the new language.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            SetData();
        }

        /// <summary>
        /// Reads _message.Date, so it expects Message to have been assigned before it runs.
        /// </summary>
        protected virtual void SetData()
        {
            MessageDateValue = _dataFormatter.FormatDate(_message.Date);
        }
    }
}
