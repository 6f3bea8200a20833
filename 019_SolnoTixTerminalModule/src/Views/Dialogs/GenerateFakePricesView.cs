using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to generate test prices. The view model is its data context.
    /// </summary>
    public partial class GenerateFakePricesView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateFakePricesView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public GenerateFakePricesView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
