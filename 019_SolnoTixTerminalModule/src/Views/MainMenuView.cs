using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's main menu. Everything shown comes from the view model set as its data context.
    /// </summary>
    public class MainMenuView : UserControl
    {
        public MainMenuView(MainMenuViewModel model)
        {
            DataContext = model;
        }
    }
}
