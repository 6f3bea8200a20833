/*
 * Carries the order id and trade origin that are passed as the parameter of the close-position
 * command.
 */
using SolnoTix.Services.TradeOrigins;

namespace SolnoTix.TerminalModule.Business.Services
{
	public class ClosePositionArgs
	{
		public ClosePositionArgs(int orderId, TradeOrigin origin)
		{
			OrderId = orderId;
			Origin = origin;
		}

		public ClosePositionArgs()
		{
		}

		public TradeOrigin Origin
		{
			get;
			set;
		}

		public int OrderId
		{
			get;
			set;
		}
	}
}
