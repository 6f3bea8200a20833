using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Lets the user pick an indicator or trading system to add. The view model is its data context.
    /// </summary>
    public partial class SelectItemView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectItemView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public SelectItemView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
