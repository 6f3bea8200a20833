using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to place an order on an indicator. The view model is its data context.
    /// </summary>
    public partial class IndicatorOrderView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorOrderView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public IndicatorOrderView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
