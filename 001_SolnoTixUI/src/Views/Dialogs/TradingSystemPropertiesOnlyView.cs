using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Edits the parameters of a trading system, without its other settings. The view model is its data context.
    /// </summary>
    public partial class TradingSystemPropertiesOnlyView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemPropertiesOnlyView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public TradingSystemPropertiesOnlyView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
