using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Lists the events a trading system raised. The view model is its data context.
    /// </summary>
    public partial class TradingSystemEventsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemEventsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public TradingSystemEventsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
