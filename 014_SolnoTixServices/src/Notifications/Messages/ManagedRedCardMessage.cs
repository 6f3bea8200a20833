/*
 * Red-card message that may name a trading account. When Account is set, the visitors put its
 * display name on a line above the red-card text.
 */
using SolnoTix.Services.TradingAdvisor;

namespace SolnoTix.Services.Notifications.Messages
{
    public class ManagedRedCardMessage : RedCardMessage
    {
        public TradingAccount Account { get; set; }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitManagedRedCardMessage(this);
        }
    }
}
