using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Shows the properties of an object (order, position). The view model is its data context.
    /// </summary>
    public partial class ObjectView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ObjectView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
