/*
 * Autosaves on a timer. Each global settings change reads the autosave interval in minutes,
 * converts it to milliseconds and reactivates the base timer. Each tick publishes
 * BackupWorkspaceEvent, but only while the session is logged in; the workspace service handles
 * that event by saving. Start is empty, so the timer first runs after a settings change event.
 */
using System;
using IxneDor.DateTimeManagement;
using IxneDor.Logging;
using GALVENO.Services.Execution;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Workspaces
{
    public class AutoSaveRunner : TimerRunnableBase
    {
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ISession _session;
        private readonly BackupWorkspaceEvent _backupWorkspaceEvent;

        public AutoSaveRunner(IPropertyRegistry propertyRegistry, ISession session, IEventAggregator eventAggregator, ILogger logger)
            : base(logger)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }
            _propertyRegistry = propertyRegistry;
            _session = session;
            // The subscription is made in the constructor, so interval updates arrive whether or
            // not Start is called.
            eventAggregator.GetEvent<IxneDor.Business.Events.GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent);
            _backupWorkspaceEvent = eventAggregator.GetEvent<BackupWorkspaceEvent>();
        }

        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            SetInterval();
        }

        private void SetInterval()
        {
            // For example, an interval of 5 minutes becomes 300000 ms.
            Interval = TimeConverter.ConvertMinuteToMilliseconds(_propertyRegistry.Properties.GlobalSettings.Workspaces.AutoSaveInterval);
            ActivateTimer();
        }

        public override void Start()
        {
        }

        protected override void OnTimerElapsed()
        {
            if (_session.Status == SolnoTix.Services.SessionManagement.SessionStatus.LoggedIn)
            {
                // The event carries no data; it only triggers the save.
                _backupWorkspaceEvent.Publish(null);
            }
        }
    }
}
