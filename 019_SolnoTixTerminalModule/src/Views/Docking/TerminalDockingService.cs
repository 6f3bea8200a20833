/*
 * Extends the chart docking service with terminal rules driven by the session and by server
 * settings. Each server settings event stores the ids of charts to remove or replace and closes
 * the news or alert panels if they are now disallowed. The stored ids are applied only after a
 * workspace restore, so they act on restored layouts only if the settings event arrived first. The
 * service also gates chart closing behind a confirmation dialog, picks the account details view by
 * client type and times each view from creation to load. It warns before the application closes
 * while any chart has auto-trading enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.Business.Docking;
using SolnoTix.UI.Business.Workspace;
using IxneDor.Business.Storage;
using IxneDor.Enums;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Properties;
using SolnoTix.TerminalModule.Views.Lists;
using SolnoTix.UI.Dialogs;
using Prism.Events;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.TerminalModule.Views.Docking
{
	public class TerminalDockingService : ChartDockingService, ITerminalDockingService
	{
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly ISession _session;
		private readonly IPerformanceService _performanceService;

		/// <summary>
		/// Written by OnServerSettingsChanged and read in OnRestoreWorkspace. It stays null until
		/// the first settings event, and a null value makes the restore close nothing.
		/// </summary>
		private int[] _chartsToRemoveByIds;
		/// <summary>
		/// Maps an old market id to the market id that replaces it. It follows the same lifecycle
		/// as _chartsToRemoveByIds.
		/// </summary>
		private Dictionary<int, int> _chartToReplaceIds;

		public TerminalDockingService(IPropertyRegistry propertyRegistry, Func<IViewFactory> viewFactory, IEventAggregator eventAggregator,
			IInteractionService interactionService, ILocalizationRegistry localizationRegistry, ILogger logger, ISession session,
			IPerformanceService performanceService)
			: base(viewFactory, eventAggregator, logger, interactionService)
		{
			if (performanceService == null)
			{
				throw new ArgumentNullException(nameof(performanceService));
			}

			if (interactionService == null)
			{
				throw new ArgumentNullException(nameof(interactionService));
			}

			_propertyRegistry = propertyRegistry;
			_localizationRegistry = localizationRegistry;
			_session = session;
			_performanceService = performanceService;

			// Handle server settings events
			eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
		}

		/// <summary>
		/// Handles the server settings changed event.
		/// </summary>
		/// <param name="obj"></param>
		private void OnServerSettingsChanged(IServerSettings serverSettings)
		{
			// A null settings object is ignored, so the previously stored ids and the open panels
			// stay as they were.
			if (serverSettings == null)
			{
				return;
			}

			// Storing these ids has no immediate effect; they are acted on during the next
			// workspace restore.
			_chartsToRemoveByIds = serverSettings.ChartsToRemoveByIds;
			_chartToReplaceIds = serverSettings.ChartsToReplace;

			// A false flag closes every open panel of that model type. A true flag leaves panels
			// alone and does not reopen any that were closed.
			ClosePanel<NewsListViewModel>(serverSettings.AllowNewsPanel);
			ClosePanel<AlertListViewModel>(serverSettings.ShowPriceAlerts);
		}

		/// <summary>
		/// Closes every open panel of the given view model type unless it is allowed.
		/// </summary>
		private void ClosePanel<TModel>(bool isAllowed) where TModel : class
		{
			if (isAllowed)
				return;

			foreach (var model in FindModels<TModel>())
				CloseView(model);
		}

		protected override bool IsCloseAborted(object view)
		{
			// Views whose DataContext is not a chart model close without a prompt.
			var chartModel = ((FrameworkElement)view).DataContext as InstrumentChartViewModel;
			if (chartModel == null)
			{
				return false;
			}

			// If a close confirmation dialog is already open, it is re-initialised with this chart
			// instead of opening a second dialog.
			var model = InteractionService.OpenedDialogViewModels.OfType<CloseChartConfirmationViewModel>().FirstOrDefault();
			if (model != null)
			{
				model.Initialize(chartModel);
			}
			else
			{
				InteractionService.ShowDialogEx<MessageBoxView, CloseChartConfirmationViewModel>(
					m => m.Initialize(chartModel));
			}
			// For charts this always reports the close as aborted, so the view stays open here and
			// the confirmation dialog handles the outcome.
			return true;
		}

		protected override bool IsConfirmationRequired(object view)
		{
			return view is InstrumentChartView;
		}

		/// <summary>
		/// Gets all opened charts.
		/// </summary>
		/// <returns></returns>
		public ITerminalChartViewModel[] GetCharts()
		{
			// Any open view model implementing ITerminalChartViewModel is included.
			return FindModels<ITerminalChartViewModel>();
		}

		/// <summary>
		/// Shows a charts for selected market.
		/// </summary>
		public void OpenChart(int marketId, string marketName, Origin origin, Guid? kpiTicket = null)
		{
			IntervalType intervalType;
			int span;
			var terminalMarketPropertyInfo = _propertyRegistry.Properties.GlobalSettings.MarketSettings;
			// The configured interval setting is split into an interval type and a span, both of
			// which go into the new chart state.
			terminalMarketPropertyInfo.Interval.GetIntervalInfo(out intervalType, out span);

			// The price type falls back to the default while server settings are missing.
			var state = ChartState.CreateState(
				marketId, intervalType, span,
				terminalMarketPropertyInfo.ChartType,
				_session.ServerSettings?.ChartDefaultPrice ?? ServerSettings.DefaultChartPriceType, kpiTicket);

			state.MarketName = marketName;
			state.Origin = origin;

			OpenChart(state);
		}

		/// <summary>
		/// Gets the active chart view model.
		/// </summary>
		/// <returns></returns>
		public InstrumentChartViewModel GetActiveChartModel()
		{
			return GetActiveModel<InstrumentChartViewModel>();
		}

		/// <summary>
		/// Whether user can close the application or deny it.
		/// </summary>
		/// <param name="messageKey">The message translation key.</param>
		/// <returns></returns>
		public bool CanClose(string messageKey)
		{
			var builder = new StringBuilder();
			var charts = GetCharts();
			foreach (var chart in charts)
			{
				// Only the first indicator with auto-trading enabled is listed for each chart. For
				// example, two such charts produce two lines of the form "• Title :
				// IndicatorName".
				var adapter = chart.TradingSystemRunner.GetAllIndicators().FirstOrDefault(e => e.AutoTradeEnabled);
				if (adapter != null)
				{
					builder.AppendLine($"• {chart.Title} : {adapter.Name}");
				}
			}

			if (builder.Length > 0)
			{
				// The localized text is used as a format string, with the list of charts filling
				// its {0} slot. If no chart is auto-trading, the method returns true without
				// asking.
				var message = string.Format(_localizationRegistry.CurrentProvider.GetString(messageKey), builder);
				return InteractionService.ShowConfirmationBoxForText(message);
			}
			return true;
		}

		/// <summary>
		/// Restores workspace.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void OnRestoreWorkspace(Workspace workspace)
		{
			// The base restore runs first so the restored charts exist for the checks that follow.
			// After the informational message, charts on removed markets are closed and replaced
			// markets are switched, using the ids stored from server settings.
			base.OnRestoreWorkspace(workspace);
			var charts = GetCharts().ToArray();
			var message = new StringBuilder();
			foreach (var chart in charts)
			{
				var alogrithm = chart.GetRunningStrategy();
				if (alogrithm != null)
				{
					// Each chart with a running strategy adds one line to the message. The message
					// only informs the user; it does not stop or change the strategy.
					message.AppendFormat(_localizationRegistry.CurrentProvider.GetString("InstrumentChartViewModel_TsIsStarted"), alogrithm.Name,
						chart.Title);
					message.AppendLine();
				}
			}

			if (message.Length > 0)
			{
				InteractionService.ShowMessageBox(message.ToString(), MessageBoxImage.Information);
			}

			// Close charts that were removed from backoffice
			CloseChartPanesByIds(_chartsToRemoveByIds);

			// Replace charts by their new values
			ReplaceChartsById(_chartToReplaceIds);
		}

		/// <summary>
		/// Handles the event when view has been created.
		/// </summary>
		/// <param name="info"></param>
		protected override void OnViewCreating(PanelInfo info)
		{
			// Start runs before the base call and Stop runs after the base load in OnViewLoaded,
			// so the counter brackets view creation through loading.
			_performanceService.Start(PerformanceCounterType.Views, info.ViewType, GetPanelId(info));
			base.OnViewCreating(info);
		}

		/// <summary>
		/// Handles the event when view has been loaded.
		/// </summary>
		/// <param name="info"></param>
		protected override void OnViewLoaded(PanelInfo info)
		{
			base.OnViewLoaded(info);
			_performanceService.Stop(PerformanceCounterType.Views, info.ViewType, GetPanelId(info));
		}

		/// <summary>
		/// Single-instance views return a null id, so their timings are keyed by view type alone.
		/// Multi-instance views also use the panel id to keep their timings apart.
		/// </summary>
		private object GetPanelId(PanelInfo info)
		{
			if (!IsMultipleInstancesAllowed(info))
			{
				return null;
			}
			return info.PanelId;
		}

		protected override PanelInfo GetPanelInfo(string tag)
		{
			var info = base.GetPanelInfo(tag);
			if (info != null)
			{
				// Advisor accounts always get the advisor account details view and other accounts
				// the plain one, whichever tag the layout saved.
				if (_session.ActiveClientAccount.ClientType == ClientType.TradingAdvisor && info.ViewType == TerminalViews.AccountDetails)
				{
					info = new PanelInfo(TerminalViews.AdvisorAccountDetails);
				}
				else
					if (_session.ActiveClientAccount.ClientType != ClientType.TradingAdvisor && info.ViewType == TerminalViews.AdvisorAccountDetails)
				{
					info = new PanelInfo(TerminalViews.AccountDetails);
				}
			}
			return info;
		}

		protected override bool AllowAccess(PanelInfo panelInfo)
		{
			// A denial from the base class always wins.
			if (!base.AllowAccess(panelInfo))
			{
				return false;
			}

			// The news and alert panels also need server settings to be loaded with the matching
			// flag set; missing settings deny access.
			if (panelInfo.ViewType == TerminalViews.News)
			{
				return _session.ServerSettings != null && _session.ServerSettings.AllowNewsPanel;
			}

			if (panelInfo.ViewType == TerminalViews.AlertList)
			{
				return _session.ServerSettings != null && _session.ServerSettings.ShowPriceAlerts;
			}

			return true;
		}

		protected override bool IsMultipleInstancesAllowed(PanelInfo info)
		{
			// Watchlists may always have several open instances, in addition to whatever the base
			// class allows.
			return base.IsMultipleInstancesAllowed(info) || info.ViewType == TerminalViews.Watchlist;
		}

		/// <summary>
		/// Closes chart panes within associated markets.
		/// </summary>
		/// <param name="ids"></param>
		private void CloseChartPanesByIds(int[] ids)
		{
			// A null or empty id list does nothing.
			if (ids == null || ids.Length <= 0)
			{
				return;
			}

			var charts = GetCharts().Select(c => c as InstrumentChartViewModel).ToArray();
			if (charts.Length <= 0)
			{
				return;
			}

			foreach (var chart in charts)
			{
				// Charts are matched by market id. For example, ids {5, 9} close every chart on
				// market 5 or 9 and leave the rest open.
				if (ids.Any(id => id == chart.MarketId))
				{
					CloseView(chart);
				}
			}
		}

		/// <summary>
		/// Replaces charts by their new id.
		/// </summary>
		/// <param name="chartToReplaceIds"></param>
		private void ReplaceChartsById(Dictionary<int, int> chartToReplaceIds)
		{
			if (chartToReplaceIds == null || chartToReplaceIds.Count == 0)
			{
				return;
			}

			// The keys are old market ids and each value is the new market id. For example, {3→7}
			// switches a chart on market 3 to market 7 in place, without closing it.
			var ids = chartToReplaceIds.Keys.ToArray();
			var charts = GetCharts().Select(c => c as InstrumentChartViewModel).ToArray();
			if (charts.Length <= 0)
			{
				return;
			}

			foreach (var chart in charts)
			{
				if (ids.Any(id => id == chart.MarketId))
				{
					chart.ChangeMarket(chartToReplaceIds[chart.MarketId]);
				}
			}
		}

		void ITerminalDockingService.OpenChart(ChartHistoryItem historyItem, Origin origin, Guid? kpiTicket)
		{
			// This explicit interface implementation forwards the history-item overload to the
			// base class.
			base.OpenChart(historyItem, origin, kpiTicket);
		}
	}
}
