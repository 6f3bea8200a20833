namespace SolnoTix.Services.DataObjects
{
	/// <summary>
	///   Trading account status
	/// </summary>
	public enum TradingAccountStatus
	{
		Open,
		Closed
	}
}
