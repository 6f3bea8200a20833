using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Window of the terminal's notifications, created once the dispatcher is idle and shown on login.
    /// </summary>
    public class NotificationsView : CiWindow, INotificationsView
    {
    }
}
