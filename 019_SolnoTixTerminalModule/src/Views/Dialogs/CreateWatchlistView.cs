using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to create a watchlist from the chosen markets. The view model is its data context.
    /// </summary>
    public partial class CreateWatchlistView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateWatchlistView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public CreateWatchlistView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
