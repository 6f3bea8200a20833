using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Edits the parameters of a trading system. The view model is its data context.
    /// </summary>
    public partial class TradingSystemPropertiesView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemPropertiesView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public TradingSystemPropertiesView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
