using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Lists the indicators attached to a chart. The view model is its data context.
    /// </summary>
    public partial class AttachedIndicatorsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachedIndicatorsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public AttachedIndicatorsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
