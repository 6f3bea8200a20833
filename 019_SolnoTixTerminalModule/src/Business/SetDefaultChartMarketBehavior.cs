/*
 * Replaces chart markets in a system workspace with markets from the popular-markets system
 * watchlist. When a system workspace is restored and that watchlist already has items, chart
 * states whose instrument is not popular are reassigned at once. Otherwise a flag defers the work
 * until the popular-markets watchlist loaded event, and then the open charts from the docking
 * service are updated instead. Both paths share SetMarkets, which takes getter and setter
 * delegates so it works on chart states and chart view models alike.
 */
namespace SolnoTix.TerminalModule.Business
{
	using System;
	using System.Linq;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Services.DataObjects;
	using IxneDor;
	using IxneDor.Business.Storage;
	using IxneDor.Collections;
	using IxneDor.Logging;
	using SolnoTix.Services.Markets;
	using GALVENO.Services;
	using SolnoTix.UI.Business.Workspace;
	using GALVENO.UI.Events;
	using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
	using SolnoTix.TerminalModule.Views.Docking;
	using Prism.Events;

	public class SetDefaultChartMarketBehavior : IBehavior
	{
		private readonly IWatchlistFactory _watchlistFactory;
		private readonly ITerminalDockingService _dockingService;
		private readonly ILogger _logger;
		/// <summary>
		/// Set when a system workspace is restored before popular markets are available, and
		/// cleared by SetChartMarkets. Loads of other system watchlists leave it untouched.
		/// </summary>
		private bool _needToLoadMarkets;

		public SetDefaultChartMarketBehavior(
			IWatchlistFactory watchlistFactory,
			ITerminalDockingService dockingService,
			IEventAggregator eventAggregator,
			ILogger logger)
		{
			_watchlistFactory = watchlistFactory;
			_dockingService = dockingService;
			_logger = logger;

			eventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Subscribe(OnSystemWatchlistLoaded);
			eventAggregator.GetEvent<RestoreWorkspaceEvent>().Subscribe(OnRestoreWorkspaceEvent);
		}

		private void OnRestoreWorkspaceEvent(Workspace workspace)
		{
			// Workspaces that are not system workspaces keep their chart markets unchanged.
			if (!workspace.IsSystem)
			{
				return;
			}

			var popularMarkets = this.GetPopularMarkets();
			if (popularMarkets.IsNotEmpty())
			{
				this.SetWorkspaceMarkets(workspace);
			}
			else
			{
				_needToLoadMarkets = true;
			}
		}

		private void OnSystemWatchlistLoaded(SystemWatchlist args)
		{
			if (args != SystemWatchlist.PopularMarkets)
			{
				return;
			}

			if (_needToLoadMarkets)
			{
				SetChartMarkets();
			}
		}

		private void SetWorkspaceMarkets(Workspace workspace)
		{
			var chartStates = workspace.States.Values.OfType<ChartState>().ToArray();
			if (chartStates.IsNotEmpty())
			{
				this.SetMarkets(chartStates, GetChartStateId, SetChartStateId);
			}
		}

		private static int GetChartStateId(object chartState)
		{
			return ((ChartState)chartState).InstrumentId;
		}

		private static void SetChartStateId(object chartState, int id)
		{
			((ChartState)chartState).InstrumentId = id;
		}

		private void SetChartMarkets()
		{
			_needToLoadMarkets = false;

			var charts = _dockingService.GetCharts().ToArray();
			if (charts.IsNotEmpty())
			{
				this.SetMarkets(charts, GetChartId, SetChartId);
			}
		}

		private static int GetChartId(object chart)
		{
			return ((ITerminalChartViewModel)chart).MarketId;
		}

		private static void SetChartId(object chart, int id)
		{
			((ITerminalChartViewModel)chart).MarketId = id;
		}

		/// <summary>
		/// Walks the objects in order. Each object whose id is not popular gets the next market
		/// from a pool sorted by weighting, and popular ids already in use are removed from the
		/// pool so they are not handed out again. An empty pool is refilled. Example: popular
		/// [5,7,9] and ids 7,3,4,1. Here 7 stays and leaves [5,9], 3 becomes 5, 4 becomes 9, then
		/// the pool is refilled and 1 becomes 5.
		/// </summary>
		private void SetMarkets(System.Collections.IEnumerable objects, Func<object, int> getId, Action<object, int> setId)
		{
			var popularMarkets = this.GetPopularMarkets();
			if (popularMarkets.IsEmpty())
			{
				return;
			}

			var items = popularMarkets.ToList();
			foreach (var item in objects)
			{
				// Refilling before use keeps items[0] valid, since the early return guarantees
				// popularMarkets is non-empty.
				if (items.IsEmpty())
				{
					items = popularMarkets.ToList();
				}

				var id = getId(item);
				if (!popularMarkets.Contains(id))
				{
					_logger.Debug("Workspace's chart market was changed {0}=>{1}", id, items[0]);
					setId(item, items[0]);
					items.RemoveAt(0);
				}
				else if (items.Contains(id))
				{
					items.Remove(id);
				}
			}
		}

		private int[] GetPopularMarkets()
		{
			// Returns an empty array when the popular watchlist is not among the system
			// watchlists. Otherwise the market ids are ordered by descending Weighting with
			// duplicates removed.
			var popularWatchlist = _watchlistFactory.GetSystemWatchlists().FirstOrDefault(e => e.Id == (int)SystemWatchlist.PopularMarkets);
			return popularWatchlist == null
				? ArrayUtility<int>.Empty
				: popularWatchlist.Items
					.OrderByDescending(e => e.Weighting)
					.Select(e => e.MarketId)
					.Distinct()
					.ToArray();
		}
	}
}
