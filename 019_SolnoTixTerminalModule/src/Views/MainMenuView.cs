using System.Windows.Controls;
using SolnoTix.TerminalModule.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's main menu. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class MainMenuView : UserControl, IMenuRibbonView
    {
        public MainMenuView(MainMenuViewModel model)
        {
            InitializeComponent();
            DataContext = model;
            // The model saves and restores the active tab through its ribbon view on login, logout and language change.
            model.RibbonView = this;
        }

        /// <summary>
        /// The menu has no tabs, so there is none to select.
        /// </summary>
        public void SetActiveTab(string tag)
        {
        }

        /// <summary>
        /// The menu has no tabs: no tab is active.
        /// </summary>
        public string GetActiveTab()
        {
            return null;
        }
    }
}
