using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Edits the price scale settings of a chart. The view model is its data context.
    /// </summary>
    public partial class ScaleSettingsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleSettingsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ScaleSettingsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
