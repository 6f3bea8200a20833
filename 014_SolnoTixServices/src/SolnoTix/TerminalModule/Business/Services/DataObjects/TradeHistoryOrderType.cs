/*
 * Trade-history order kinds Closing, Opening and Liquidation; Closing is the default.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	public enum TradeHistoryOrderType
	{
		Closing,
		Opening,
		Liquidation
	}
}
