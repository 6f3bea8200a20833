/*
 * Builds a close-trade notification that also carries a knockout level. The level is read from the
 * order and then formatted for the market.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using System.Linq;

namespace SolnoTix.Services.Notifications.Messages
{
    public class KnockoutCloseTradeMessage : CloseTradeMessage, IKnockoutMessage
    {
        public string KnockoutLevelString { get; }

        public decimal KnockoutLevel { get; }

        public string LotsKey => "Lots";

        public KnockoutCloseTradeMessage(IBasicOrderDetails order, ApiMarketInformationDTO market) : base(order, market)
        {
            // Any if-done entries take precedence, and the first non-null stop knockout level
            // among them is used. If none of them has a level, the result is 0; the order's own
            // level is not consulted. Only when there are no if-done entries is
            // order.KnockoutLevel used. With neither source, the level stays 0 and is still
            // formatted.
            if (order.IfDone != null && order.IfDone.Any())
            {
                KnockoutLevel = order.IfDone
                    .Select(f => f.Stop?.KnockoutLevel)
                    .FirstOrDefault(s => s != null)
                    .GetValueOrDefault();
            }
            else if (order.KnockoutLevel != null)
            {
                KnockoutLevel = order.KnockoutLevel.Value;
            }
            KnockoutLevelString = market.FormatKnockoutLevel(KnockoutLevel);
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitKnockoutCloseTradeMessage(this);
        }
    }
}
