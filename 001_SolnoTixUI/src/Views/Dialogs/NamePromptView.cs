using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Asks for a name (chart template, watchlist). The view model is its data context.
    /// </summary>
    public partial class NamePromptView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamePromptView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public NamePromptView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
