/*
 * Holds the fixed set of dialog view identifiers as static ViewType properties. The static
 * constructor builds each one once by passing the property's own name to the inherited Create. The
 * private setters leave them unchanged after type initialization, so every use shares these same
 * instances.
 */
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Core
{
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class DialogViews : ViewsBase
    {
        public static ViewType About { get; private set; }
        public static ViewType AddIndicator { get; private set; }
        public static ViewType AddTradingSystem { get; private set; }
        public static ViewType AttachedIndicators { get; private set; }
        public static ViewType AttachedTradingSystem { get; private set; }
        public static ViewType DownloadFile { get; private set; }
        public static ViewType IndicatorQuickList { get; private set; }
        public static ViewType ScaleSettings { get; private set; }
        public static ViewType TradingSystemEvents { get; private set; }
        public static ViewType TradingSystemsQuickList { get; private set; }

        static DialogViews()
        {
            // nameof ties each identifier's text to its property name, so renaming a property also
            // changes the string passed to Create.
            About = Create(nameof(About));
            AddIndicator = Create(nameof(AddIndicator));
            AddTradingSystem = Create(nameof(AddTradingSystem));
            AttachedIndicators = Create(nameof(AttachedIndicators));
            AttachedTradingSystem = Create(nameof(AttachedTradingSystem));
            DownloadFile = Create(nameof(DownloadFile));
            IndicatorQuickList = Create(nameof(IndicatorQuickList));
            ScaleSettings = Create(nameof(ScaleSettings));
            TradingSystemEvents = Create(nameof(TradingSystemEvents));
            TradingSystemsQuickList = Create(nameof(TradingSystemsQuickList));
        }
    }
}
