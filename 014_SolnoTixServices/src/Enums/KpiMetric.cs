namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Enumerates Key Performance Indicator(KPI) metrics.
	/// </summary>
	public enum KpiMetric
	{
		/// <summary>
		/// Values are implicit, starting at zero.
		/// </summary>
		Login,
		DealTime,
		DealTicket,
		Chart,
		Search,
	}
}
