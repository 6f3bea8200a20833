/*
 * Code-behind for a user control whose constructor loads its XAML markup, so its resources can be
 * read once an instance exists.
 */
using System.Windows.Controls;
using System.Windows.Markup;


namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    /// <summary>
    /// Interaction logic for ContextMenuControl.xaml
    /// </summary>
    public partial class ContextMenuControl : UserControl, IComponentConnector
    {
        public ContextMenuControl()
        {
            InitializeComponent();
        }
    }
}
