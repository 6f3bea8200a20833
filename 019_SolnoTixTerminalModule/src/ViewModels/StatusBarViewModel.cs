/*
 * Feeds the status bar with connection state, server name or offline text, a formatted clock, the
 * sound toggle and, in debug mode only, a memory trace and a garbage collection command. Session
 * status, local time tick and streamer restart events arrive on the UI thread and update the bound
 * properties. The localization override re-formats the clock and server name for the new language.
 * Sound state lives in the sound service, not in this class.
 */
using System;
using System.Windows.Input;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using SolnoTix.UI.Business.Sound;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class StatusBarViewModel : ViewModelBase
    {
        /// <summary>
        /// Translation key shown as the server name whenever the session is not logged in.
        /// </summary>
        internal const string OfflineTextKey = "Text_Offline";
        private string _serverName = string.Empty;
        private readonly IDataFormatter _dataFormatter;
        private readonly ISession _session;
        private readonly IBrandedApplication _application;
        private readonly IServerRegistry _serverRegistry;
        private readonly ISoundService _soundService;

        public StatusBarViewModel(IDataFormatter dataFormatter, ISession session, IBrandedApplication application, 
            IServerRegistry serverRegistry, IEventAggregator eventAggregator, ISoundService soundService, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            _session = session;
            _application = application;
            _serverRegistry = serverRegistry;
            _soundService = soundService;
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<StreamerRestartedEvent>().Subscribe(OnStreamerRestartedEvent, ThreadOption.UIThread);
            
            SwitchSoundCommand = new DelegateCommandEx(OnSwitchSoundCommand);
            // Outside debug mode GcCollectCommand stays null, so anything bound to it gets no
            // command.
            if (_application.Configuration.IsDebugMode)
                GcCollectCommand = new DelegateCommandEx(OnGcCollectCommand);

            // Sets the server name from the current status, before any status event arrives.
            SetServerName(_session.Status);
        }

        private void OnGcCollectCommand()
        {
            GC.Collect();
            // Blocks until the finalizers queued by the collection have run.
            GC.WaitForPendingFinalizers();
        }
        
        public string TraceInfo
        {
            get { return _traceInfo; }
            set { Set(ref _traceInfo, value, () => TraceInfo); }
        }

        public ConnectionStatus ConnectionStatus
        {
            get { return _connectionStatus; }
            private set { Set(ref _connectionStatus, value, () => ConnectionStatus); }
        }

        private DateTime _currentTime;
        public DateTime CurrentTime
        {
            get { return _currentTime; }
            set
            {
                Set(ref _currentTime, value, () => CurrentTime);
                // Recomputed on every set, including a set to the same value. The date is
                // formatted by the data formatter and then marked by the current localization
                // provider.
                CurrentTimeValue = LocalizationRegistry.CurrentProvider.GetLtrMarkedString(_dataFormatter.FormatDate(value, true));
            }
        }

        private string _currentTimeValue;
        public string CurrentTimeValue
        {
            get { return _currentTimeValue; }
            private set { Set(ref _currentTimeValue, value, () => CurrentTimeValue); }
        }

        private string _accountName;
        public string AccountName
        {
            get { return _accountName; }
            set { Set(ref _accountName, value, () => AccountName); }
        }

        public string ServerName
        {
            get { return _serverName; }
            set { Set(ref _serverName, value, () => ServerName); }
        }

        private string _traceInfo;
        private ConnectionStatus _connectionStatus;

        public string AppVersion
        {
            get
            {
                return _application.FullVersionText;
            }
        }

        /// <summary>
        /// No backing field: the getter reads the sound service and the setter writes it, then
        /// raises the change notice by name.
        /// </summary>
        public bool SoundOn
        {
            get
            {
                return _soundService.IsSoundOn;
            }
            set
            {
                _soundService.IsSoundOn = value;
                OnPropertyChanged(SoundOnName);
            }
        }

        public ICommand SwitchSoundCommand { get; }

        public ICommand GcCollectCommand { get; }

        private void OnStreamerRestartedEvent(StreamerRestartedEventArgs args)
        {
            // Disconnected comes only from a failed streamer restart; session events yield only
            // Online or Offline.
            ConnectionStatus =
                args.Succeed
                    ? ConnectionStatus.Online
                    : ConnectionStatus.Disconnected;
        }

        private void OnLocalTimeChanged(DateTime time)
        {
            CurrentTime = time;
            if (_application.Configuration.IsDebugMode)
            {
                // Working set in kilobytes with a literal space in the format; 52,428,800 bytes /
                // 1024 = 51200 gives "WorkingSet: 51 200Kb".
                TraceInfo = string.Format(System.Globalization.CultureInfo.InvariantCulture, "WorkingSet: {0:# ###}Kb",
                    Environment.WorkingSet/1024);
            }
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            SetServerName(args.NewStatus);
            ConnectionStatus = args.NewStatus == SessionStatus.LoggedIn ? ConnectionStatus.Online : ConnectionStatus.Offline;
            // Tells bindings to re-read the sound service state after each session change.
            OnPropertyChanged(SoundOnName);
        }

        private void SetServerName(SessionStatus status)
        {
            // Precedence puts ?? only on the logged-in branch: debug mode shows the translated
            // current server name, otherwise it is empty. The offline text is not coalesced.
            ServerName =
                status != SessionStatus.LoggedIn
                    ? GetString(OfflineTextKey, false)
                    : (_application.Configuration.IsDebugMode ? GetString(_serverRegistry.CurrentServer.TranslationKey, false) : string.Empty) ?? string.Empty;
        }
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Self-assignment re-runs the setter, so CurrentTimeValue is re-formatted for the new
            // language.
            CurrentTime = CurrentTime;
            SetServerName(_session.Status);
        }
        #region Special case

        private void OnSwitchSoundCommand()
        {
            // Goes through the property so the change notice is raised.
            SoundOn = !SoundOn;
        }

        /// <summary>
        /// Must equal the SoundOn property name used in change notices.
        /// </summary>
        private const string SoundOnName = "SoundOn";

        #endregion
    }
}
