/*
 * Message for a closed position, dispatched to VisitCloseTradeMessage. The parameterless
 * constructor leaves every trade field at its default.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Notifications.Messages
{
    public class CloseTradeMessage : CloseMessage
	{
		internal override string MessageTitleKey { get { return "ClosePositionMessage_Title"; } }

		public CloseTradeMessage() { }
		public CloseTradeMessage(IBasicOrderDetails order, ApiMarketInformationDTO market) : base(order, market) { }

		public override string Accept(IMessageVisitor visitor)
		{
			return visitor.VisitCloseTradeMessage(this);
		}
	}
}
