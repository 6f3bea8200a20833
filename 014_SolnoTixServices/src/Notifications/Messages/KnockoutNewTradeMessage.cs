using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Notifications.Messages.Builders;
using SolnoTix.Services.Portfolio.Positions;
using System.Linq;

namespace SolnoTix.Services.Notifications.Messages
{
    /// <summary>
    /// Knockout variant of a newly opened trade; the level can come from the attached if-done
    /// orders or from the position itself.
    /// </summary>
    public class KnockoutNewTradeMessage : NewTradeMessage, IKnockoutMessage
    {
        public string KnockoutLevelString { get; }

        public decimal KnockoutLevel { get; }
		public string LotsKey { get { return "Lots"; } }

		public KnockoutNewTradeMessage() { }
        public KnockoutNewTradeMessage(OpenPosition order, ApiMarketInformationDTO market)
            : base(order, market)
        {
            // An if-done stop's knockout level takes precedence over the position's own level.
            // If no if-done entry has a stop with a knockout level, the position's own level is used.
            var ifDoneLevel = order.IfDone?.Select(f => f.Stop?.KnockoutLevel).FirstOrDefault(s => s.HasValue);
            if (ifDoneLevel.HasValue)
            {
                KnockoutLevel = ifDoneLevel.Value;
            }
            else if (order.KnockoutLevel.HasValue)
            {
                KnockoutLevel = order.KnockoutLevel.Value;
            }

            // If neither source supplies a level, KnockoutLevel stays zero and zero is formatted.
            KnockoutLevelString = market.FormatKnockoutLevel(KnockoutLevel);
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitKnockoutNewTradeMessage(this);
        }
    }
}
