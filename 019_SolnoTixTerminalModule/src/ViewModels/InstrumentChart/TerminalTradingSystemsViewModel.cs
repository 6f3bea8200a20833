/*
 * Extends the trading-systems base for a terminal chart, and bases what is offered for automated
 * trading on server settings and on whether the chart's market is a knockout. Adding a system may
 * first require accepting a disclaimer dialog, then counts the addition in the info provider
 * before passing it to the base. Turning auto trading on is refused when a docked chart on the
 * same market already has an auto-trading indicator. Dialogs for attached systems and quick-list
 * setup open through the interaction service.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels.Dialogs.Algorithms;
using SolnoTix.UI.ViewModels.Indicators;
using SolnoTix.UI.ViewModels.Indicators.Properties;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public class TerminalTradingSystemsViewModel : TradingSystemsViewModelBase
    {
        /// <summary>
        /// Resource key for the warning text, fetched with GetString, shown when another strategy
        /// already auto-trades the same market.
        /// </summary>
        internal const string OnlyOneStrategyKey = "TradingSystemsViewModel_OnlyOneStrategy";
        private readonly ITradingSystemInfoProvider _infoProvider;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITerminalDockingService _dockingService;
        private readonly ISession _session;

        public IDelegateCommand QuickListConfigureCommand { get; }
        public TerminalTradingSystemsViewModel(
            IInteractionService interactionService,
            IInstrumentChartViewModel parentModel,
            ILocalizationRegistry localizationRegistry,
            ITerminalDockingService dockingService,
            IPropertyRegistry propertyRegistry,
            ISession session,
            ITradingSystemInfoProvider provider,
            IEventAggregator eventAggregator) : base(interactionService, parentModel, localizationRegistry, eventAggregator)
        {
            _infoProvider = provider;
            _dockingService = dockingService;
            _propertyRegistry = propertyRegistry;
            _session = session;
            // The command's parameter is the adapter, and CanStartStopTradingSystemCommand decides
            // when it can run.
            StartStopTradingSystemCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnStartStopTradingSystemCommand, CanStartStopTradingSystemCommand);
            QuickListConfigureCommand = new DelegateCommandEx(OnQuickListConfigureExecuted);
        }

        public override void AddSystem(ITradingSystemAdapter adapter)
        {
            // The disclaimer is needed only when the global setting requires it and the server
            // allows auto trading for this adapter.
            var afterDisclaimer = _propertyRegistry.Properties.GlobalSettings.IsTradingSystemDisclaimerRequired &&
                                  _session.ServerSettings.IsAutoTradingEnabled(adapter);   //warn user only if it is autotrading system

            // Comparing with true means a null parent, null market or null IsKnockout counts as
            // non-knockout, so the disclaimer still applies; only a known knockout market skips
            // it.
            if(ParentModel?.Market?.IsKnockout != true)
            {
                if (afterDisclaimer)
                {
                    var result = InteractionService.ShowDialog<DisclaimerView, TradingSystemDisclaimerViewModel>();
                    // A null result (dialog closed) is treated like false, so the method returns
                    // before the counter is raised or the system is added.
                    if (result != true)
                    {
                        return;
                    }
                }
            }

            // Counted only once the disclaimer step has passed, and before the base adds the
            // system.
            _infoProvider.GetInfo(adapter.TypeId).AddedCount++;
            base.AddSystem(adapter);
        }

        protected override void InitializePropertyModel(TradingSystemPropertiesViewModel viewModel, ITradingSystemAdapter adapter)
        {
            base.InitializePropertyModel(viewModel, adapter);
            // Uses the same null handling as AddSystem: anything but a known knockout market
            // counts as non-knockout.
            viewModel.HasTradingParams = ParentModel?.Market?.IsKnockout != true && _session.ServerSettings.IsAutoTradingEnabled(adapter);                             //for non-knockouts
        }

        protected override void InitializeEventsModel(TradingSystemEventsViewModel model, ITradingSystemAdapter adapter)
        {
            model.ShowTradingEvents = _session.ServerSettings.IsAutoTradingEnabled(adapter);
            base.InitializeEventsModel(model, adapter);
        }

        protected override void OnAttachedExecuted()
        {
            var dataModel = new AttachedTradingSystemViewModel(GetAttachedTradingSystemsObjects, LocalizationRegistry, EventAggregator)
            {
                DefaultChart = ParentModel,
                IsAddTradingSystemButtonVisible = true,
                IsStartStopColumnVisible = _session.ServerSettings.AllowTradingSystems
            };
            InteractionService.ShowDialog<AttachedTradingSystemsView>(dataModel);
        }

        private void OnQuickListConfigureExecuted()
        {
            InteractionService.ShowDialog<SelectedItemsView, TradingSystemsQuickListViewModel>();
        }

        private bool CanStartStopTradingSystemCommand(ITradingSystemAdapter adapter)
        {
            // Unlike AddSystem, this needs IsKnockout to be exactly false, so a null parent or
            // market disables the command.
            return adapter != null 
                && _session.ServerSettings.IsAutoTradingEnabled(adapter) 
                && ParentModel?.Market?.IsKnockout == false;
        }

        private void OnStartStopTradingSystemCommand(ITradingSystemAdapter adapter)
        {
            // The check runs only when switching auto trading on; switching it off is always
            // allowed.
            if (!adapter.AutoTradeEnabled)         //we try start auto trade enabled system
            {
                var markerId = ParentModel.Market.MarketId;
                // Scans every docked chart with the same MarketId, this one included, so an
                // enabled indicator on this chart blocks as well.
                var result = _dockingService.GetCharts().Where(
                        e => e.MarketId == markerId).Any(
                            chart => chart.TradingSystemRunner.GetAllIndicators().Any(e =>e.AutoTradeEnabled));
                if (result)
                {
                    InteractionService.ShowMessageBox(GetString(OnlyOneStrategyKey), MessageBoxImage.Warning, MessageBoxButton.OK);
                    return;
                }
            }

            // After the toggle, listeners are told the algorithm changed and the edit command
            // re-queries whether it can run.
            adapter.AutoTradeEnabled = !adapter.AutoTradeEnabled;
            OnAlgorithmChanged(adapter, EntityAction.Changed);
            EditTradingSystemPropertiesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// get attached trading systems grouped by same trading systems with different settings.
        /// </summary>
        private IEnumerable<AttachedTradingSystemDataRow> GetAttachedTradingSystemsObjects()
        {
            // One row per adapter: objects sharing an adapter are grouped and the first of each
            // group is used; groups from GroupBy are never empty, so FirstOrDefault never returns
            // null here.
            return Objects.ListAll<TradingSystemObject>().GroupBy(tradingSystem => tradingSystem.Adapter).Select(
                tradingSystemsGroup => new AttachedTradingSystemDataRow(
                    ParentModel, 
                    tradingSystemsGroup.FirstOrDefault()));
        }
    }
}
