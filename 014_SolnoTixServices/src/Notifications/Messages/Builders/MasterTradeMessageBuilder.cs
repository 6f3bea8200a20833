/*
 * Builds the text for a master trade: a localized heading, the trade's own open-message line, then
 * optional groups of accepted and rejected child messages. Each child is rendered by calling its
 * Accept with the visitor passed in, so children are formatted by the same visitor that renders
 * the master message.
 */
using IxneDor;
using IxneDor.Collections;
using SolnoTix.Services.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using System.Text;

namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public class MasterTradeMessageBuilder : OpenMessageBuilder, IMasterTradeMessageBuilder
    {
        internal const string MasterTradeKey = "ManagedMessages_MasterTrade";
        internal const string AcceptedMessagesKey = "ManagedMessages_AcceptedMannagedTrades";
        internal const string RejectedMessagesKey = "ManagedMessages_RejectedMannagedTrades";

        public MasterTradeMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
        {
        }

        /// <summary>
        /// Accepted messages are written before rejected ones, and an empty group adds nothing, not
        /// even its heading.
        /// </summary>
        public string Build(MasterTradeMessage message, IMessageVisitor visitor)
        {
            var text = new StringBuilder();

            text.AppendLine(GetString(MasterTradeKey));
            text.AppendLine(BuildTitle(message));

            BuildMessages(message.AcceptedMessages, AcceptedMessagesKey, text, visitor);
            BuildMessages(message.RejectedMessages, RejectedMessagesKey, text, visitor);

            return text.ToString();
        }

        /// <summary>
        /// Calls the one-argument Build inherited from OpenMessageBuilder, giving the master
        /// trade's own line without its child groups.
        /// </summary>
        public string BuildTitle(OpenMessage message)
        {
            return Build(message);
        }

        /// <summary>
        /// A non-empty group gets a blank line and its localized heading, and each child's text is
        /// then appended with no separator between children.
        /// </summary>
        private void BuildMessages(Message[] messages, string groupName, StringBuilder builder, IMessageVisitor visitor)
        {
            if (messages.Length == 0)
                return;

            builder.AppendLine(string.Empty);
            builder.AppendLine(GetString(groupName));

            messages.Foreach(m => builder.Append(m.Accept(visitor)));
        }
    }
}
