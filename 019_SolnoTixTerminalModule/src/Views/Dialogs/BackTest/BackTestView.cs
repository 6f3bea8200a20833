using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.BackTest
{
    /// <summary>
    /// Window of the strategy back tester; the back test model is its data context.
    /// </summary>
    public partial class BackTestView : CiWindow
    {
        public BackTestView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
