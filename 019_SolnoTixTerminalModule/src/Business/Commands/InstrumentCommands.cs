/*
 * Builds the instrument commands that views bind to (chart, news, watchlist, market info and price
 * alert), and each one routes its parameter to a docking, dialog or URL service. Whether news and
 * info are available depends on the session's server settings. A subscription to server-settings
 * changes therefore re-queries those two commands each time the settings change. The watchlist
 * command is available only while the watchlist service holds at least one non-system watchlist.
 * The constructor assigns every service field before it creates the commands, because their
 * can-execute predicates read those fields.
 */
using System;
using System.Linq;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.TerminalModule.Views.Docking;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using Prism.Events;




namespace SolnoTix.TerminalModule.Business.Commands
{
    public class InstrumentCommands : IInstrumentCommands
    {
        /// <summary>
        /// Invoked each time the watchlist dialog is opened, so every opening works with whatever
        /// view model the factory returns at that moment.
        /// </summary>
        private readonly Func<AddToWatchlistsViewModel> _getAddToWatchlistsViewModel;
        private readonly IAlertService _alertService;
        private readonly IWatchlistService _watchlistService;
        private readonly ITerminalDockingService _dockingService;
        private readonly IInteractionService _interactionService;
        private readonly IUrlService _urlService;
        private readonly ISession _session;
        private readonly IKpiChartTicketService _kpiChartTicketService;
        /// <summary>
        /// Returns false while the session has no server settings yet, so news stays disabled until
        /// settings arrive; the two properties below follow the same pattern.
        /// </summary>
        public bool CanOpenNews => _session.ServerSettings != null && _session.ServerSettings.AllowNewsPanel;

        public bool CanShowInfo => _session.ServerSettings != null && _session.ServerSettings.IsMarketInfoVisible;

        public bool CanShowAlerts => _session.ServerSettings != null && _session.ServerSettings.ShowPriceAlerts;
            #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentCommands"/> class.
        /// </summary>
        /// <param name="dockingService">The docking service.</param>
        /// <param name="interactionService">The interaction service.</param>
        /// <param name="urlService">The URL service.</param>
        /// <param name="session">The session.</param>
        /// <param name="alertService">The alert service.</param>
        /// <param name="watchlistService">The watchlist service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="getAddToWatchlistsViewModel">The get add to watchlists view model.</param>
        /// <param name="kpiChartTicketService">The KPI chart ticket service.</param>
        public InstrumentCommands(ITerminalDockingService dockingService,
            IInteractionService interactionService,
            IUrlService urlService,
            ISession session,
            IAlertService alertService,
            IWatchlistService watchlistService,
            IEventAggregator eventAggregator,
            Func<AddToWatchlistsViewModel> getAddToWatchlistsViewModel, IKpiChartTicketService kpiChartTicketService)
        {
            _dockingService = dockingService;
            _interactionService = interactionService;
            _urlService = urlService;
            _session = session;
            _getAddToWatchlistsViewModel = getAddToWatchlistsViewModel;
            _kpiChartTicketService = kpiChartTicketService;
            _alertService = alertService;
            _watchlistService = watchlistService;


            // Of these commands, only news and watchlist are wrapped with analytics types; the
            // chart, info and alert commands are built without them.
            OpenNewsCommand = new DelegateCommandEx<MarketOrderParameters>(OnOpenNewsCommand, CanOpenNewsCommand).WithAnalytics(typeof(NewsOpenAnalytics));
            // Has no can-execute predicate, so the command stays enabled; OnOpenChartCommand
            // filters out a null parameter or instrument instead.
            OpenChartCommand = new DelegateCommandEx<MarketOrderParameters>(OnOpenChartCommand);
            OpenWatchlistsToAddCommand = new DelegateCommandEx<InstrumentViewModel>(OpenWatchlistExecuted, CanOpenWatchlistsToAddCommand).WithAnalytics(typeof(AddToWatchlistAnalytics));
            ShowInfoCommand = new DelegateCommandEx<InstrumentViewModel>(OnShowInfoCommand, CanShowInfoCommand);
            AddAlertCommand = new DelegateCommandEx<MarketOrderParameters>(OnAddAlertCommand);
            // Subscribed only after the command properties are set, because the handler calls
            // RaiseCanExecuteChanged on them and would hit null properties if it ran earlier.
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChangedEvent);
        }
        #endregion

        /// <summary>
        /// Refreshes only info and news, because their predicates are the ones that read server
        /// settings; the watchlist predicate depends on the watchlist service instead.
        /// </summary>
        private void OnServerSettingsChangedEvent(IServerSettings obj)
        {
            ShowInfoCommand.RaiseCanExecuteChanged();
            OpenNewsCommand.RaiseCanExecuteChanged();
        }

        private bool CanShowInfoCommand(InstrumentViewModel arg)
        {
            return arg != null && CanShowInfo;
        }

        private bool CanOpenWatchlistsToAddCommand(InstrumentViewModel arg)
        {
            // Needs at least one watchlist that is not a system watchlist; if only system
            // watchlists exist, Any returns false and the command is disabled.
            return arg != null && _watchlistService.GetWatchlists().Any(e => !e.IsSystem);
        }

        private bool CanOpenNewsCommand(MarketOrderParameters arg)
        {
            return arg?.Instrument != null && CanOpenNews;
        }

        private void OnShowInfoCommand(InstrumentViewModel instrument)
        {
            // Relies on the can-execute check for a non-null instrument, then builds the info URL
            // from its market id and name and hands it to the interaction service.
            _interactionService.ShowUrl(_urlService.GetMarketInfoUrl(instrument.MarketId, instrument.Name));
        }

        private void OnOpenNewsCommand(MarketOrderParameters parameters)
        {
            // Repeats the can-execute null check, because Execute can be called directly without
            // consulting CanExecute first.
            if (parameters?.Instrument == null)
            {
                return;
            }
            // Takes the first open news panel, if there is one, only to copy its linked mode into
            // the new panel's state.
            var news = _dockingService.FindModels<NewsListViewModel>().FirstOrDefault();

            var state = new NewsListViewModelState
            {
                MarketId = parameters.Instrument.MarketId,
            };

            // With no news panel open, the new state keeps its default linked mode.
            if (news != null)
            {
                state.LinkedMode = news.LinkedMode;
            }

            _dockingService.OpenView(new PanelInfo(TerminalViews.News, state));

        }
        private void OnAddAlertCommand(MarketOrderParameters parameters)
        {
            // Opens the alert dialog only when the limit has not been reached; otherwise the
            // command does nothing here, and the dialog view model is initialised with the same
            // parameters.
            if (!_alertService.CheckAlertLimitReached())
            {
                _interactionService.ShowAsyncDialog<AlertDialogView, AlertDialogViewModel>(e => e.Initialize(parameters), false);
            }
        }

        private void OnOpenChartCommand(MarketOrderParameters parameters)
        {
            if (parameters?.Instrument != null)
            {
                // The KPI ticket is started before the chart opens so that its id can be passed
                // along with the market id, name and origin.
                var kpiTicketId = _kpiChartTicketService.Start();
                _dockingService.OpenChart(parameters.Instrument.MarketId, parameters.Instrument.Name, parameters.Origin, kpiTicketId);
            }
        }

        private void OpenWatchlistExecuted(InstrumentViewModel model)
        {
            // Initialises the view model from the factory with the instrument's market before the
            // dialog is shown with it.
            var viewModel = _getAddToWatchlistsViewModel();
            viewModel.Initialize(model.Market);

            _interactionService.ShowDialog<AddToWatchlistsView>(viewModel);
        }
        
        /// <summary>
        /// These getter-only properties are assigned once in the constructor, so bindings keep the
        /// same command instances for the lifetime of this object.
        /// </summary>
        public IDelegateCommand<MarketOrderParameters> OpenChartCommand { get; }
        public IDelegateCommand<MarketOrderParameters> OpenNewsCommand { get; }
        public IDelegateCommand<InstrumentViewModel> OpenWatchlistsToAddCommand { get; }
        public IDelegateCommand<InstrumentViewModel> ShowInfoCommand { get; }
        public IDelegateCommand<MarketOrderParameters> AddAlertCommand { get; }
    }
}
