/*
 * Abstract base for market pickers: subclasses implement FillLists to fill Instruments and,
 * through the protected setter, Watchlists, using MarketsService. Both arrays are assigned through
 * the base view model's Set and SetChild helpers. OnClose clears MarketsService, so FillLists must
 * not run after the selector is closed.
 */
using System.Threading.Tasks;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Markets;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.Selectors
{
	public abstract class MarketSelector : ViewModelBase
	{
		private MenuItemModel[] _watchlists;
		private ApiMarketDTO[] _instruments;

		public abstract Task FillLists();

		protected IMarketsService MarketsService { get; private set; }

		public MenuItemModel[] Watchlists
		{
			get { return _watchlists; }
			protected set { SetChild(ref _watchlists, value, "Watchlists"); }
		}

		public ApiMarketDTO[] Instruments
		{
			get { return _instruments; }
			set { Set(ref _instruments, value, "Instruments"); }
		}

		protected MarketSelector(IMarketsService marketsService)
		{
			MarketsService = marketsService;
		}

		public override void OnClose()
		{
			MarketsService = null;
			base.OnClose();
		}
	}
}
