using SolnoTix.Controls;
using SolnoTix.TerminalModule.ViewModels.Lists;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Window of the terminal's notifications, created once the dispatcher is idle and shown on login.
    /// </summary>
    public partial class NotificationsView : CiWindow, INotificationsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationsView"/> class showing the notifications
        /// <paramref name="model"/> collects.
        /// </summary>
        public NotificationsView(NotificationListViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
