using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.OrderCreation
{
    /// <summary>
    /// Window of the order form (market, entry, OCO and amend tickets). The view model is its data context.
    /// </summary>
    public partial class OrderFormView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderFormView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public OrderFormView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
