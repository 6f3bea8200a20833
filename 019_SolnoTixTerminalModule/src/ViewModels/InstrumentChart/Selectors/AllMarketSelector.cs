/*
 * Market selector with no watchlists: FillLists fills Instruments asynchronously with every market
 * the markets service offers for the chart selector.
 */
using System.Threading.Tasks;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.Selectors
{
	public class AllMarketSelector : MarketSelector
	{
		public AllMarketSelector(IMarketsService marketsService)
			: base(marketsService)
		{
			Watchlists = null;
		}

		public override async Task FillLists()
		{
			Instruments = await MarketsService.GetMarketsForChartSelector();
		}
	}
}
