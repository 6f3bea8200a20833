/*
 * Holds one shared ViewType for each dialog window the terminal opens. Each is a static property
 * with a private setter, and the static constructor fills it once through the inherited Create
 * call. The text passed to Create is always the property's own name. C# runs the static
 * constructor before any of these properties is first read, so that first read creates all 29
 * values in one pass, in the order written below.
 */
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Core;

namespace SolnoTix.TerminalModule.Views.Docking
{
    /// <summary>
    /// The dialogs the terminal opens.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class TerminalDialogViews : ViewsBase
    {
        /// <summary>
        /// The 29 properties are listed alphabetically, and the static constructor assigns them in
        /// the same order. A new dialog needs both a property here and its own Create line below,
        /// or the property keeps its default value. Because of the private setter, only code in
        /// this class can assign these properties.
        /// </summary>
        public static ViewType ActivityDetails { get; private set; }
        public static ViewType AddToWatchlists { get; private set; }
        public static ViewType Alert { get; private set; }
        public static ViewType CancelAllOrders { get; private set; }
        public static ViewType CancelOrder { get; private set; }
        public static ViewType ChangeIndicatorOrderTriggerValue { get; private set; }
        public static ViewType ChangePassword { get; private set; }
        public static ViewType ClientMessagesList { get; private set; }
        public static ViewType CloseAllPositions { get; private set; }
        public static ViewType CloseMarketPositions { get; private set; }
        public static ViewType ClosePosition { get; private set; }
        public static ViewType ClosePositions { get; private set; }
        public static ViewType ConnectionReport { get; private set; }
        public static ViewType CreateWatchlist { get; private set; }
        public static ViewType EconomicCalendarFull { get; private set; }
        public static ViewType ExportEnvironment { get; private set; }
        public static ViewType ImportEnvironment { get; private set; }
        public static ViewType IndicatorOrder { get; private set; }
        /// <summary>
        /// This property shares its name with the NewsViewer window class in the Dialogs namespace.
        /// Inside this class, nameof(NewsViewer) resolves to the property, and both spell the same
        /// text in any case.
        /// </summary>
        public static ViewType NewsViewer { get; private set; }
        public static ViewType OneClickOrderDisclaimer { get; private set; }
        public static ViewType OrderForm { get; private set; }
        public static ViewType ProfileEditor { get; private set; }
        public static ViewType QuoteConfirmation { get; private set; }
        public static ViewType ReverseMarketPositions { get; private set; }
        public static ViewType ReversePosition { get; private set; }
        public static ViewType StrategyBacktester { get; private set; }
        public static ViewType SubmitFeedback { get; private set; }
        public static ViewType TriggeredAlert { get; private set; }
        public static ViewType WorkspaceName { get; private set; }

        /// <summary>
        /// Each view is created under its property name.
        /// </summary>
        static TerminalDialogViews()
        {
            // nameof is worked out at compile time, so this line reads ActivityDetails =
            // Create("ActivityDetails"). Renaming a property therefore also changes the name
            // handed to Create, with no string to update by hand.
            ActivityDetails = Create(nameof(ActivityDetails));
            AddToWatchlists = Create(nameof(AddToWatchlists));
            Alert = Create(nameof(Alert));
            CancelAllOrders = Create(nameof(CancelAllOrders));
            CancelOrder = Create(nameof(CancelOrder));
            ChangeIndicatorOrderTriggerValue = Create(nameof(ChangeIndicatorOrderTriggerValue));
            ChangePassword = Create(nameof(ChangePassword));
            ClientMessagesList = Create(nameof(ClientMessagesList));
            CloseAllPositions = Create(nameof(CloseAllPositions));
            CloseMarketPositions = Create(nameof(CloseMarketPositions));
            ClosePosition = Create(nameof(ClosePosition));
            ClosePositions = Create(nameof(ClosePositions));
            ConnectionReport = Create(nameof(ConnectionReport));
            CreateWatchlist = Create(nameof(CreateWatchlist));
            EconomicCalendarFull = Create(nameof(EconomicCalendarFull));
            ExportEnvironment = Create(nameof(ExportEnvironment));
            ImportEnvironment = Create(nameof(ImportEnvironment));
            IndicatorOrder = Create(nameof(IndicatorOrder));
            NewsViewer = Create(nameof(NewsViewer));
            OneClickOrderDisclaimer = Create(nameof(OneClickOrderDisclaimer));
            OrderForm = Create(nameof(OrderForm));
            ProfileEditor = Create(nameof(ProfileEditor));
            QuoteConfirmation = Create(nameof(QuoteConfirmation));
            ReverseMarketPositions = Create(nameof(ReverseMarketPositions));
            ReversePosition = Create(nameof(ReversePosition));
            StrategyBacktester = Create(nameof(StrategyBacktester));
            SubmitFeedback = Create(nameof(SubmitFeedback));
            TriggeredAlert = Create(nameof(TriggeredAlert));
            // WorkspaceName is the last of the 29 assignments. Once the static constructor
            // finishes, each property holds the value Create returned for its name.
            WorkspaceName = Create(nameof(WorkspaceName));
        }
    }
}
