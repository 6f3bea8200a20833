namespace SolnoTix.Services.DataObjects
{
	/// <summary>
	///   Order types for trade history
	/// </summary>
	public enum TradeHistoryOrderType
	{
		Closing,
		Opening,
		Liquidation,
		Buy,
	}
}
