/*
 * Holds one shared ViewType for each dockable panel the terminal opens. It is built like the
 * dialog list: 18 static properties with private setters, each filled once by the static
 * constructor. That constructor calls the inherited Create with each property's own name. The
 * first read of any of these properties runs the static constructor, which creates all 18 values
 * in one pass.
 */
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Core;

namespace SolnoTix.TerminalModule.Views.Docking
{
    /// <summary>
    /// The dockable panels the terminal opens.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class TerminalViews : ViewsBase
    {
        /// <summary>
        /// The properties are kept in alphabetical order, matching the assignment order below. A
        /// panel added here also needs a Create line in the static constructor, or it keeps its
        /// default value.
        /// </summary>
        public static ViewType AccountDetails { get; private set; }
        public static ViewType AdvisorAccountDetails { get; private set; }
        public static ViewType AlertList { get; private set; }
        public static ViewType AlertsActivity { get; private set; }
        public static ViewType ClosedOrders { get; private set; }
        public static ViewType ClosedPositions { get; private set; }
        public static ViewType ManageWorkspaceList { get; private set; }
        public static ViewType MarketSubscription { get; private set; }
        public static ViewType News { get; private set; }
        public static ViewType OpenPositions { get; private set; }
        public static ViewType PendingOrders { get; private set; }
        public static ViewType PerformanceCounters { get; private set; }
        public static ViewType PriceReport { get; private set; }
        public static ViewType ProfileManager { get; private set; }
        public static ViewType SearchForMarket { get; private set; }
        public static ViewType TradingActivity { get; private set; }
        public static ViewType TradingSystemAlertsActivity { get; private set; }
        public static ViewType Watchlist { get; private set; }

        /// <summary>
        /// Each view is created under its property name.
        /// </summary>
        static TerminalViews()
        {
            // nameof(AccountDetails) is the compile-time text "AccountDetails", so the name given
            // to Create matches the property even after a rename.
            AccountDetails = Create(nameof(AccountDetails));
            AdvisorAccountDetails = Create(nameof(AdvisorAccountDetails));
            AlertList = Create(nameof(AlertList));
            AlertsActivity = Create(nameof(AlertsActivity));
            ClosedOrders = Create(nameof(ClosedOrders));
            ClosedPositions = Create(nameof(ClosedPositions));
            ManageWorkspaceList = Create(nameof(ManageWorkspaceList));
            MarketSubscription = Create(nameof(MarketSubscription));
            News = Create(nameof(News));
            OpenPositions = Create(nameof(OpenPositions));
            PendingOrders = Create(nameof(PendingOrders));
            PerformanceCounters = Create(nameof(PerformanceCounters));
            PriceReport = Create(nameof(PriceReport));
            ProfileManager = Create(nameof(ProfileManager));
            SearchForMarket = Create(nameof(SearchForMarket));
            TradingActivity = Create(nameof(TradingActivity));
            TradingSystemAlertsActivity = Create(nameof(TradingSystemAlertsActivity));
            // Watchlist is the last of the 18 assignments. After this line, each property holds
            // the value Create returned for its name.
            Watchlist = Create(nameof(Watchlist));
        }
    }
}
