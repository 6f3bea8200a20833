using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Edits the parameters and lines of an indicator. The view model is its data context.
    /// </summary>
    public partial class IndicatorPropertiesView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorPropertiesView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public IndicatorPropertiesView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
