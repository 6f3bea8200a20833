using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// Window of the getting started guide; the getting started model is its data context.
    /// </summary>
    public partial class GettingStartedView : CiWindow
    {
        public GettingStartedView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
