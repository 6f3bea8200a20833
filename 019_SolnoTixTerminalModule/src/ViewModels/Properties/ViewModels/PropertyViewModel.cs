using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels;
using SolnoTix.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.UI.Business.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    /// <summary>
    /// All settings of the terminal, one settings page per panel plus the global, chart, print and
    /// client preference settings; the property registry loads and saves each page.
    /// </summary>
    public class PropertyViewModel : ViewModelBase, ICommonPropertyViewModel, IUIPropertyViewModel
    {
        /// <summary>
        /// Takes the settings pages from the container and creates the chart, data inspection, print
        /// and economic calendar pages itself.
        /// </summary>
        public PropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator,
            GlobalSettingsPropertyViewModel globalSettings,
            IClientPreferenceSettings clientPreference,
            MiscellaneousPropertyViewModel miscellaneousProperties,
            AccountDetailsPropertyViewModel accountDetails,
            AdvisorAccountDetailsPropertyViewModel advisorAccountDetails,
            OpenPositionsPropertyViewModel openPositions,
            PendingOrdersPropertyViewModel pendingOrders,
            TradingActivityPropertyViewModel tradingActivity,
            ClosedPositionsPropertyViewModel closedPositions,
            ClosedOrdersPropertyViewModel closedOrders,
            AlertsActivityPropertyViewModel alertsActivity,
            PriceAlertsPropertyViewModel priceAlerts,
            WatchlistPropertyViewModel watchlist,
            SearchForMarketPropertyViewModel searchForMarket,
            NewsPropertyViewModel newsProperties,
            TradingSystemAlertsActivityPropertyViewModel tradingSystemAlertsActivities,
            PriceReportPropertyViewModel priceReport)
        {
            this.GlobalSettings = globalSettings;
            this.ClientPreference = clientPreference;
            this.MiscellaneousProperties = miscellaneousProperties;
            this.AccountDetails = accountDetails;
            this.AdvisorAccountDetails = advisorAccountDetails;
            this.OpenPositions = openPositions;
            this.PendingOrders = pendingOrders;
            this.TradingActivity = tradingActivity;
            this.ClosedPositions = closedPositions;
            this.ClosedOrders = closedOrders;
            this.AlertsActivity = alertsActivity;
            this.PriceAlerts = priceAlerts;
            this.Watchlist = watchlist;
            this.SearchForMarket = searchForMarket;
            this.NewsProperties = newsProperties;
            this.TradingSystemAlertsActivities = tradingSystemAlertsActivities;
            this.PriceReport = priceReport;

            this.ChartProperties = new ChartPropertyViewModel();
            this.DataInspection = new DataInspectionPropertyViewModel(interactionService, gridSettingService, eventAggregator);
            this.PrintOptions = new PrintOptionsPropertyViewModel(interactionService);
            this.EconomicCalendarProperties = new EconomicCalendarPropertyViewModel(interactionService, gridSettingService, eventAggregator);
            this.EconomicCalendarFullProperties = new EconomicCalendarFullPropertyViewModel(interactionService, gridSettingService, eventAggregator);
        }

        /// <summary>Gets the global settings.</summary>
        public GlobalSettingsPropertyViewModel GlobalSettings { get; }

        /// <summary>Gets the preferences stored on the trading server for the client.</summary>
        public IClientPreferenceSettings ClientPreference { get; }

        /// <summary>Gets the miscellaneous settings.</summary>
        public MiscellaneousPropertyViewModel MiscellaneousProperties { get; }

        /// <summary>Gets the account details panel settings.</summary>
        public AccountDetailsPropertyViewModel AccountDetails { get; }

        /// <summary>Gets the advisor account details panel settings.</summary>
        public AdvisorAccountDetailsPropertyViewModel AdvisorAccountDetails { get; }

        /// <summary>Gets the open positions panel settings.</summary>
        public OpenPositionsPropertyViewModel OpenPositions { get; }

        /// <summary>Gets the pending orders panel settings.</summary>
        public PendingOrdersPropertyViewModel PendingOrders { get; }

        /// <summary>Gets the trading activity panel settings.</summary>
        public TradingActivityPropertyViewModel TradingActivity { get; }

        /// <summary>Gets the closed positions panel settings.</summary>
        public ClosedPositionsPropertyViewModel ClosedPositions { get; }

        /// <summary>Gets the closed orders panel settings.</summary>
        public ClosedOrdersPropertyViewModel ClosedOrders { get; }

        /// <summary>Gets the alerts activity panel settings.</summary>
        public AlertsActivityPropertyViewModel AlertsActivity { get; }

        /// <summary>Gets the price alerts panel settings.</summary>
        public PriceAlertsPropertyViewModel PriceAlerts { get; }

        /// <summary>Gets the watchlist panel settings.</summary>
        public WatchlistPropertyViewModel Watchlist { get; }

        /// <summary>Gets the market search panel settings.</summary>
        public SearchForMarketPropertyViewModel SearchForMarket { get; }

        /// <summary>Gets the news panel settings.</summary>
        public NewsPropertyViewModel NewsProperties { get; }

        /// <summary>Gets the trading system alerts panel settings.</summary>
        public TradingSystemAlertsActivityPropertyViewModel TradingSystemAlertsActivities { get; }

        /// <summary>Gets the price report panel settings.</summary>
        public PriceReportPropertyViewModel PriceReport { get; }

        /// <summary>Gets the chart settings.</summary>
        public ChartPropertyViewModel ChartProperties { get; }

        /// <summary>Gets the data inspection panel settings.</summary>
        public DataInspectionPropertyViewModel DataInspection { get; }

        /// <summary>Gets the print options.</summary>
        public PrintOptionsPropertyViewModel PrintOptions { get; }

        /// <summary>Gets the economic calendar panel settings.</summary>
        public EconomicCalendarPropertyViewModel EconomicCalendarProperties { get; }

        /// <summary>Gets the full economic calendar settings.</summary>
        public EconomicCalendarFullPropertyViewModel EconomicCalendarFullProperties { get; }

        /// <summary>
        /// Gets the most bars a chart loads; 0 while neither the server nor the saved settings gave one.
        /// </summary>
        public int MaxBarsCount => this.GlobalSettings.MaxBarsCount ?? 0;

        /// <summary>
        /// Gets how often prices update.
        /// </summary>
        public PriceUpdateFrequency PriceUpdateFrequency => this.GlobalSettings.PriceUpdateFrequency;
    }
}
