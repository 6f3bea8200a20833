using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Shows a disclaimer the user accepts or declines. The view model is its data context.
    /// </summary>
    public partial class DisclaimerView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisclaimerView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public DisclaimerView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
