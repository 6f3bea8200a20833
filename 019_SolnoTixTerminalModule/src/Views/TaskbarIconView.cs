using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's icon in the Windows task bar notification area. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class TaskbarIconView : UserControl
    {
        public TaskbarIconView(TaskbarIconViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
