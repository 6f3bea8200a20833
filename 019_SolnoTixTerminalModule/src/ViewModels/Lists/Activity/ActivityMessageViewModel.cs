/*
 * Row model for one activity message. When its data is set, it builds the row text with the title
 * visitor and looks up a localized name for the message type. ToString joins the date, type name
 * and text with spaces, and the list writes that line when messages are copied or saved.
 */
using System;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Notifications;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications;
using LightInject;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public class ActivityMessageViewModel : MessageViewModel
    {
        /// <summary>
        /// These are localization keys, one for each ActivityMessageType value mapped in
        /// GetMessageTypeKey.
        /// </summary>
        internal const string ConfirmationKey = "TradingActivity_MessageType_Confirmation";
        internal const string ErrorKey = "TradingActivity_MessageType_Error";
        internal const string InformationKey = "TradingActivity_MessageType_Information";

        private readonly ITerminalMessageVisitor _terminalTitleVisitor;
        private string _messageTypeName;

        public ActivityMessageType MessageType => Message.Type;

        public string MessageTypeName
        {
            get { return _messageTypeName; }
            private set { Set(ref _messageTypeName, value); }
        }

        public ActivityMessageViewModel(
            ILocalizationRegistry localizationRegistry,
            SolnoTix.Interfaces.IDataFormatter dataFormatter,
            [Inject("Title")] ITerminalMessageVisitor terminalTitleVisitor)
            : base(dataFormatter, localizationRegistry)
        {
            _terminalTitleVisitor = terminalTitleVisitor;
        }

        public override string ToString() => MessageDateValue + " " + MessageTypeName + " " + MessageText;

        protected override void SetData()
        {
            // Both display values are assigned before base.SetData runs.
            MessageText = Message.Accept(_terminalTitleVisitor);
            MessageTypeName = GetString(GetMessageTypeKey(Message.Type));
            base.SetData();
        }

        private static string GetMessageTypeKey(ActivityMessageType messageType)
        {
            switch (messageType)
            {
                case ActivityMessageType.Confirmation: return ConfirmationKey;
                case ActivityMessageType.Information: return InformationKey;
                case ActivityMessageType.Error: return ErrorKey;
                // Any type value without a key here throws, so a new ActivityMessageType value
                // needs a key as well.
                default: throw new ArgumentOutOfRangeException(nameof(messageType));
            }
        }
    }
}
