/*
 * Names the view types that the developer studio adds to the common ones; ViewFactory registers a
 * creator for each of them and DockingService matches panels on them. The private constructor
 * leaves only the static members in use.
 */
using GALVENO.UI.Core;

namespace CydaFen.DeveloperModule.Business.Docking
{
    public class StudioViews : CommonViews
    {
        public static ViewType IndicatorList { get; } = Create("IndicatorList");
        public static ViewType IndicatorEditor { get; } = Create("IndicatorEditor");
        public static ViewType TradingSystemEditor { get; } = Create("TradingSystemEditor");
        public static ViewType TradingSystemList { get; } = Create("TradingSystemList");
        public static ViewType Output { get; } = Create("Output");
        public static ViewType ErrorList { get; } = Create("ErrorList");
        public static ViewType DataManager { get; } = Create("DataManager");

        private StudioViews()
        {
        }
    }
}
