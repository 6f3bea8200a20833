using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Quick list of indicators or trading systems to pick from. The view model is its data context.
    /// </summary>
    public partial class SelectedItemsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedItemsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public SelectedItemsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
