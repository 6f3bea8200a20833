using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's status bar. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class StatusBarView : UserControl
    {
        public StatusBarView(StatusBarViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
