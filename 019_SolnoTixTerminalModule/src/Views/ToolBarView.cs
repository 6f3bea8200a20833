using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's tool bar. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class ToolBarView : UserControl
    {
        public ToolBarView(ToolBarViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
