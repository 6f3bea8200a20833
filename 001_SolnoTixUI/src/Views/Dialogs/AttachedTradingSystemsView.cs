using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Lists the trading systems attached to a chart. The view model is its data context.
    /// </summary>
    public partial class AttachedTradingSystemsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachedTradingSystemsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public AttachedTradingSystemsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
