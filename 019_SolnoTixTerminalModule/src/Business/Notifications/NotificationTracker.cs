/*
 * Builds a notifications view on the dispatcher at background priority when started, shows it each
 * time a session status event reports LoggedIn, and closes it on Stop or Dispose. The subscription
 * starts in the constructor, so a LoggedIn event before the queued creation runs finds no view and
 * shows nothing.
 */
using IxneDor.Interfaces;
using GALVENO.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Views;
using Prism.Events;
using System;
using System.Windows.Threading;

namespace SolnoTix.TerminalModule.Business.Notifications
{
    public class NotificationTracker : IRunnable
    {
        private readonly IDispatcher _dispatcher;
        private readonly Func<INotificationsView> _viewFactory;
        private INotificationsView _view;

        public NotificationTracker(
            IEventAggregator eventAggregator,
            Func<INotificationsView> viewFactory,
            IDispatcher dispatcher)
        {
            _viewFactory = viewFactory;
            _dispatcher = dispatcher;
            eventAggregator.GetEvent<SessionStatusChangedEvent>().
                 Subscribe(OnSessionStatusChangedEvent);
        }

        public void Dispose()
        {
            Stop();
        }

        public void Start()
        {
            // Creation is only queued, so Start returns before the view exists.
            _dispatcher.BeginInvoke(new Action(CreateView), DispatcherPriority.Background, null);
        }

        private void CreateView()
        {
            _view = _viewFactory();
        }

        public void Stop()
        {
            if (_view == null)
            {
                return;
            }
            _view.Close();
            // Clearing the field makes a repeated Stop or Dispose return early instead of closing
            // again.
            _view = null;
        }

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs status)
        {
            // Other statuses leave the view as it is.
            if (status.NewStatus == SessionStatus.LoggedIn)
            {
                _view?.Show();
            }
        }
    }
}
