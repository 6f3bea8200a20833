/*
 * Metric names for KPI measurements. Each shares the same prefix, and the part after the hyphen
 * names the measured action.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	public static class KpiMetricNames
	{
		public static readonly string Login = "ATPro-Login";
		public static readonly string DealTime = "ATPro-DealTime";
		public static readonly string DealTicket = "ATPro-DealTicket";
		public static readonly string Chart = "ATPro-Chart";
		public static readonly string Search = "ATPro-Search";
	}
}
