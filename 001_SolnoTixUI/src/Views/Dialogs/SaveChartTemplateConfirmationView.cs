using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Asks whether changes to a chart template are saved. The view model is its data context.
    /// </summary>
    public partial class SaveChartTemplateConfirmationView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveChartTemplateConfirmationView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public SaveChartTemplateConfirmationView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
