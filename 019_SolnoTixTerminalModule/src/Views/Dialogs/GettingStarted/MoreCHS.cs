using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// The "more information" page of the getting started details, in Chinese.
    /// </summary>
    public class MoreCHS : UserControl
    {
    }
}
