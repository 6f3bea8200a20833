/*
 * A plain mutable data holder grouping an instrument id, an interval type and span, a bid flag and
 * the chart view model it came from.
 */
using SolnoTix.Charts.Services.Enums;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;

namespace SolnoTix.TerminalModule.Views.Docking
{
	public class ChartInfo
	{
		public int InstrumentId { get; set; }

		public IntervalType Interval { get; set; }

		public int Span { get; set; }

		public bool IsBid { get; set; }

		public InstrumentChartViewModel SourceModel { get; set; }
	}
}
