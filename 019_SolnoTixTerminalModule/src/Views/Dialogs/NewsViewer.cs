using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window showing one news story. The view model is its data context.
    /// </summary>
    public partial class NewsViewer : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewsViewer"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public NewsViewer(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
