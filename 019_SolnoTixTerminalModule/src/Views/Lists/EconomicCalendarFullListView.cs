using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Window with the full economic calendar. The view model is its data context.
    /// </summary>
    public partial class EconomicCalendarFullListView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EconomicCalendarFullListView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public EconomicCalendarFullListView(object model)
            : base(model)
        {
            this.InitializeComponent();
        }
    }
}
