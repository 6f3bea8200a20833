using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to add a market to watchlists. The view model is its data context.
    /// </summary>
    public partial class AddToWatchlistsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddToWatchlistsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public AddToWatchlistsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
