namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Chart events 
	/// </summary>
	public enum ChartEventActions
	{
		/// <summary>
		/// Values are implicit, starting at zero.
		/// </summary>
		DataLoad,
		ChangeInterval,
		AddIndicator,
		MarketChanged,
		PrepareGraphicsPath
	}
}
