using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's account bar: the active account's margin figures and the close-all and
    /// cancel-all buttons, from the view model set as its data context.
    /// </summary>
    public partial class AccountBarView : UserControl
    {
        public AccountBarView(AccountBarViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
