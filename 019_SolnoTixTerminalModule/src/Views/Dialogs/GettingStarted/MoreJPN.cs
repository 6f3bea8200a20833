using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// The "more information" page of the getting started details, in Japanese.
    /// </summary>
    public class MoreJPN : UserControl
    {
    }
}
