/*
 * New-order message that also carries the order's knockout level and that level's market-formatted
 * text, and dispatches to the knockout visit method. A missing level becomes 0 and is then
 * formatted like any other level.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Notifications.Messages.Builders;
using SolnoTix.Services.Portfolio.PendingOrders;

namespace SolnoTix.Services.Notifications.Messages
{
    public class KnockoutNewOrderMessage : NewOrderMessage, IKnockoutMessage
    {
        public string KnockoutLevelString { get; }

        public decimal KnockoutLevel { get; }
		public string LotsKey { get { return "Lots"; } }

		/// <summary>
		/// Leaves KnockoutLevel at 0 and KnockoutLevelString null, because both are get-only and
		/// only the other constructor sets them.
		/// </summary>
		public KnockoutNewOrderMessage() { }
        public KnockoutNewOrderMessage(PendingOrder order, ApiMarketInformationDTO market)
            : base(order, market)
        {
            KnockoutLevel = order.KnockoutLevel.GetValueOrDefault();
            KnockoutLevelString = market.FormatKnockoutLevel(KnockoutLevel);
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitKnockoutNewOrderMessage(this);
        }
    }
}
