/*
 * Keeps the contact info on the app-center client in step with the login state. Once Start
 * subscribes to session status changes, a change to LoggedIn sends the session's logon user name
 * and the logon client account's personal email. A change to LoggedOut clears both with nulls, and
 * any other status is ignored. Stop unsubscribes the same handler, so Start and Stop belong in
 * pairs.
 */
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using IxneDor.Interfaces;
using Prism.Events;

namespace SolnoTix.Services.AppCenter
{
    public class AppCenterService : IRunnable
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;
        private readonly IAppCenterClient _appCenterClient;

        public AppCenterService(IEventAggregator eventAggregator, ISession session, IAppCenterClient appCenterClient)
        {
            _appCenterClient = appCenterClient;
            _eventAggregator = eventAggregator;
            _session = session;
        }

        public void Start()
        {
            
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            switch (args.NewStatus)
            {
                    case SessionManagement.SessionStatus.LoggedOut:
                        _appCenterClient.SetContactInfo(null, null);
                        break;
                    case SessionManagement.SessionStatus.LoggedIn:
                        // If LogonClientAccount is null, the email passed is null while the user
                        // name is still sent.
                        _appCenterClient.SetContactInfo(_session.LogOnUserName, _session.LogonClientAccount?.PersonalEmailAddress);
                        break;
            }
        }
    }
}
