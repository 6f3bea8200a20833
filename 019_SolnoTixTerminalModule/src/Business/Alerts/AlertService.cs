/*
 * Keeps the in-memory list of price alerts for the active client account in step with the trading
 * API, local storage and the UI. After Start subscribes to events, login and account changes
 * reload the list from the API and merge in sound file paths from a local file, while streamed
 * PriceAlertChangedEvent messages add, update, remove or trigger entries. Save goes through the V2
 * API and updates the list at once, but Delete only calls the API and leaves removal to the
 * streamed Deleted event. List changes are published as AlertListChangedEvent with a copy, and the
 * list is saved before a trading account change and at logout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Core;
using GALVENO.Services.Storage;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.DataObjectsV2.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.UI.Business.Sound;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using SolnoTix.Services;
using SolnoTix.Services.Origins;
using GoogleAnalytics.Services;
using SolnoTix.TerminalModule.ViewModels.Dialogs;


namespace SolnoTix.TerminalModule.Business.Alerts
{
    /// <summary>
    /// Alert service that allows to send request to API and to trace alert changes
    /// </summary>
    public class AlertService : RunnableServiceBase, IAlertService
    {
        internal const string AlreadyReachedMessageKey = "AlertLimitation_AlreadyReachedMessage";
        internal const string JustReachedLimitationMessageKey = "AlertLimitation_JustReachedMessage";
        private const string GoToAlertsButtonKey = "AlertLimitation_GoToAlertsButton";
        internal const string WarningImageSource = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/Dialog/Warning.png";
        private const string OkButtonKey = "Button_Ok";
        internal const string LimitationMessageTitleKey = "AlertList_Title";
        /// <summary>
        /// Name of the firm-specific storage file holding the serialized alert list; LoadAlerts
        /// reads only sound file paths back from it.
        /// </summary>
        internal const string AlertsFileName = "Alerts";
        /// <summary>
        /// Cap on cached alerts: IsLimitReached compares against it, and ShowAlertLimitDialog
        /// passes it as the first format argument of the localized message.
        /// </summary>
        internal const int MaxAlertsCount = 20;

        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IClientAccountStorageService _storageService;
        private readonly IInteractionService _interactionService;
        private readonly ISoundService _soundService;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IDockingService _dockingService;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly ITradingApiService _tradingApiClient;
        private readonly ITradingApiServiceV2 _apiServiceV2;
        /// <summary>
        /// Sets if functionality is allowed to clients
        /// </summary>
        private bool CanShowAlerts
        {
            get
            {
                // Null server settings count as disabled.
                return _session.ServerSettings?.ShowPriceAlerts ?? false;
            }

        }
        /// <summary>
        /// Gets Alerts Preferences
        /// </summary>
        private IClientPreferenceSettings PreferenceSettings
        {
            get { return _propertyRegistry.Properties.ClientPreference; }
        }


        private bool IsLimitReached
        {
            get
            {
                // Reached at the cap or above: with a cap of 20, 19 cached alerts gives false and
                // 20 gives true.
                return _alerts.Count >= MaxAlertsCount;
            }
        }

        private string EmailAddress
        {
            get
            {
                // check is the email receive is on off 
                if (!PreferenceSettings.AlertsEmail) { return null; }
                // other wise load the user email address senting which email to senty notification to.
                return _session?.ActiveClientAccount.PersonalEmailAddress;

            }
        }
        /// <summary>
        /// Maps the two preference flags to a single method. Email with push gives EmailAndPushNotification, push
        /// alone gives PushNotification, and neither gives Undefined.
        /// </summary>
        private NotificationMethod NotificationMethod
        {
            get
            {
                // The combined case must be tested first; tested later, the Email branch would
                // catch it and push would be dropped.
                if (PreferenceSettings.AlertsEmail && PreferenceSettings.AlertsPushNotification)
                {
                    return NotificationMethod.EmailAndPushNotification;
                }
                if (PreferenceSettings.AlertsEmail)
                {
                    return NotificationMethod.Email;
                }
                if (PreferenceSettings.AlertsPushNotification)
                {
                    return NotificationMethod.PushNotification;
                }
                return NotificationMethod.Undefined;
            }
        }

        /// <summary>
        /// The cache behind ListAll and GetById. LoadAlerts replaces it with a new list rather than
        /// filling it, and outside callers only get copies.
        /// </summary>
        private List<Alert> _alerts = new List<Alert>();
        /// <summary>
        /// Init
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="logger"></param>
        /// <param name="session"></param>
        /// <param name="propertyRegistry"></param>
        /// <param name="storageService"></param>
        /// <param name="interactionService"></param>
        /// <param name="soundService"></param>
        /// <param name="dockingService"></param>
        /// <param name="googleAnalyticsFacade"></param>
        public AlertService(IEventAggregator eventAggregator,
                               ILogger logger,
                               ISession session,
                               IPropertyRegistry propertyRegistry,
                               IClientAccountStorageService storageService,
                               IInteractionService interactionService,
                               ISoundService soundService,
                               ILocalizationRegistry localizationRegistry,
                               IDockingService dockingService,
                               IGoogleAnalyticsFacade googleAnalyticsFacade,
                               ITradingApiService tradingApiClient,
                               ITradingApiServiceV2 apiServiceV2)
            : base(logger)
        {
            _eventAggregator = eventAggregator;
            _session = session;
            _propertyRegistry = propertyRegistry;
            _storageService = storageService;
            _interactionService = interactionService;
            _soundService = soundService;
            _localizationRegistry = localizationRegistry;
            _dockingService = dockingService;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _tradingApiClient = tradingApiClient;
            _apiServiceV2 = apiServiceV2;
        }
        /// <summary>
        /// Saves alert
        /// </summary>
        /// <param name="info">Alert information</param>
        public async Task Save(Alert info)
        {
            var request = info.ToDTO();
            request.NotificationMethod = NotificationMethod;
            request.EmailAddress = EmailAddress;
            request.ClientAccountId = _session.ActiveClientAccount.ClientAccountId;
  
            // Computed before the API call because info.Id is overwritten with the server id
            // below; an id not yet cached counts as a new alert and is tracked for analytics once
            // the call succeeds.
            bool isNewAdding = _alerts.All(e => e.Id != info.Id);
            
            // A null expiry is sent as null; otherwise the value is formatted with milliseconds
            // and a literal Z, with no time zone conversion here.
            request.ExpiryDateTime = info.ExpiryDateTimeUtc?.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

            var response = await _apiServiceV2.SavePriceAlert(request);

            if (isNewAdding)
            {
                _googleAnalyticsFacade.TrackEvent(EventActions.PriceAlertSet);
            }
            info.Id = response.AlertId;

            // A streamed Added event for this id may already have cached an entry; if so that
            // entry is updated instead of adding a duplicate, otherwise info itself is stored.
            var foundEntry = GetById(response.AlertId);
            if (foundEntry == null)
            {
                _alerts.Add(info);
                return;
            }

            foundEntry.SetInfo(info);
            // Copied explicitly next to SetInfo so the chosen sound survives an update of an
            // already cached entry.
            foundEntry.SoundFilePath = info.SoundFilePath;
        }

        /// <summary>
        /// Deletes alert
        /// </summary>
        /// <param name="info">Alert to delete</param>
        public Task Delete(Alert info)
        {
            // Only the API call; the cache keeps the alert until a streamed Deleted event removes
            // it.
            return _tradingApiClient.DeletePriceAlert(info.Id.ToString());
        }

        public async Task DeleteAll()
        {
            // Iterates a copy because the list can change while each delete is awaited; deletes
            // run one at a time, and a failing call ends the loop with the rest left in place.
            foreach (var alert in _alerts.ToArray())
            {
                await Delete(alert);
            }
        }

        /// <summary>
        /// Checks whether the alert limit is reached
        /// </summary>
        public bool CheckAlertLimitReached()
        {
            var response = IsLimitReached;

            if (response)
            {
                // if limit then open the alert explorer and show there is a problem
                ShowAlertLimitDialog(AlreadyReachedMessageKey);
            }
            return response;
        }

        /// <summary>
        /// Lists all alerts
        /// </summary>
        public Alert[] ListAll()
        {
            // Returns a copy, so callers and AlertListChangedEvent subscribers cannot change the
            // cache.
            return _alerts.ToArray();
        }

        public Alert GetById(int id)
        {
            // First match or null; callers treat null as an unknown alert.
            return _alerts.FirstOrDefault(e => e.Id == id);
        }

        #region RunnableServiceBase implementation
        /// <summary>
        /// Executes on logon
        /// </summary>
        public override void Start()
        {
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
            // Only this subscription is marshalled to the UI thread, where the handler changes the
            // list and may open dialogs.
            _eventAggregator.GetEvent<PriceAlertChangedEvent>().Subscribe(OnPriceAlertChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<BeforeTradingAccountChangingEvent>().Subscribe(OnBeforeTradingAccountChangingEvent);

        }

        /// <summary>
        /// Executes on logout during finalisation
        /// </summary>
        public override void Stop()
        {
            // Removes the five subscriptions Start made.
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(OnClientAccountChanged);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
            _eventAggregator.GetEvent<PriceAlertChangedEvent>().Unsubscribe(OnPriceAlertChanged);
            _eventAggregator.GetEvent<BeforeTradingAccountChangingEvent>().Unsubscribe(OnBeforeTradingAccountChangingEvent);
        }
        #endregion
        #region Event Handlers

        private void OnBeforeTradingAccountChangingEvent(BeforeSessionChangingEventArgs obj)
        {
            // Stores the current list, sound paths included, before the account switch clears and
            // reloads it.
            SaveAlerts();
        }

        private void OnPriceAlertChanged(PriceAlertDTO priceAlert)
        {
            var alert = GetById(priceAlert.AlertId);

            // Four states are handled; any other state changes nothing but still publishes the
            // list below.
            switch (priceAlert.AlertState)
            {
                case PriceAlertState.Added:
                    if (alert == null)
                    {
                        _alerts.Add(new Alert(priceAlert));
                    }
                    else
                    {
                        UpdateFromStreamer(priceAlert, alert);
                    }

                    // Checked after every Added event, including one for an already cached alert,
                    // so at 20 or more each further Added event shows the just-reached dialog
                    // again.
                    if (IsLimitReached)
                    {
                        ShowAlertLimitDialog(JustReachedLimitationMessageKey);
                    }

                    break;
                case PriceAlertState.Deleted:
                    // An unknown id gives a null alert; List.Remove then finds nothing and returns
                    // false.
                    _alerts.Remove(alert);
                    break;
                case PriceAlertState.Updated:
                    if (alert != null)
                    {
                        UpdateFromStreamer(priceAlert, alert);
                    }

                    break;
                case PriceAlertState.Triggered:
                    OnAlertTriggered(alert, priceAlert);
                    break;
            }

            // Published after every event, even one that changed nothing.
            RaiseListAlertListChanged();
        }

        private static void UpdateFromStreamer(PriceAlertDTO priceAlert, Alert alert)
        {
            // The streamed data replaces the alert's other values, but the locally held comment is
            // put back afterwards.
            var comment = alert.Comment;
            alert.SetInfo(new Alert(priceAlert));
            alert.Comment = comment;
        }

        private void OnAlertTriggered(Alert alert, PriceAlertDTO priceAlert)
        {
            if (alert == null) return;

            priceAlert.Comment = alert.Comment;
            _alerts.Remove(alert);
            // An empty per-alert sound falls back to the global alert sound setting.
            var soundFile = string.IsNullOrEmpty(alert.SoundFilePath)
                                ? _propertyRegistry.Properties.GlobalSettings.Sounds.Alert
                                : alert.SoundFilePath;
            _soundService.Play(soundFile, true);
            // This must come after priceAlert.Comment is set so the signal and its message carry the
            // user's comment.
            var alertSignal = new AlertSignal(priceAlert);
            var message = alertSignal.BuildMessage();
            _eventAggregator.GetEvent<AlertActivityChangedEvent>().Publish(message);


            _googleAnalyticsFacade.TrackEvent(EventActions.PriceAlertReceived);
            _interactionService.ShowDialog<TriggeredAlertView, TriggeredAlertViewModel>(m =>
                                                                                             m.Initialize(
                                                                                                 alertSignal));
        }

        private void OnServerSettingsChanged(IServerSettings obj)
        {
            // Only clears when the feature is off; turning it on does not reload here, loading
            // happens on login or account change.
            if (!CanShowAlerts)
            {
                ClearAlerts();
            }
        }

        private void OnClientAccountChanged(System.EventArgs args)
        {
            // Clears first so the previous account's alerts never stay listed, even when the
            // feature is off and nothing is loaded.
            ClearAlerts();

            if (CanShowAlerts)
            {
                LoadAlerts();
            }
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Other statuses are ignored. On logout the save must come before the clear, or an
            // empty list would be written and stored sound paths lost.
            switch (args.NewStatus)
            {
                case SessionStatus.LoggedIn:
                    LoadAlerts();
                    break;
                case SessionStatus.LogoutInProgress:
                    SaveAlerts();
                    ClearAlerts();
                    break;
            }
        }

        #endregion

        private void ShowAlertLimitDialog(string messageKey)
        {
            // The localized message receives MaxAlertsCount as its first argument; one button
            // opens the alert list and the default OK button only closes the dialog.
            _interactionService.ShowMultiCommandDialog(
                string.Format(GetString(messageKey), MaxAlertsCount),
                GetString(LimitationMessageTitleKey),
                WarningImageSource,
                true,
                true,
                new ButtonCommand<IDialogViewModel>(GetString(GoToAlertsButtonKey),
                    OnGoToAlerts),
                new ButtonCommand<IDialogViewModel>(GetString(OkButtonKey), e =>
                {
                    e.DialogResult = true;
                }, isDefault: true)
            );
        }

        private void OnGoToAlerts(IDialogViewModel dialog)
        {
            // Closes the dialog first, then opens the alert list view through the docking service.
            dialog.DialogResult = true;
            _dockingService.OpenView(TerminalViews.AlertList);
        }

        /// <summary>
        /// Clears alert list
        /// </summary>
        private void ClearAlerts()
        {
            _alerts.Clear();
            RaiseListAlertListChanged();
        }


        /// <summary>
        /// Raises an event that alert list was recalculated
        /// </summary>
        private void RaiseListAlertListChanged()
        {
            _eventAggregator.GetEvent<AlertListChangedEvent>().Publish(ListAll());
        }

        /// <summary>
        /// Saves alerts in local storage
        /// </summary>
        private void SaveAlerts()
        {
            // Writes the whole cached list as XML under AlertsFileName in the firm-specific
            // folder.
            _storageService.SaveText(AlertsFileName, FolderType.FirmSpecific, _alerts.ToArray().ToXml());
        }

        /// <summary>
        /// Loads alert from storage or from API
        /// </summary>
        private async void LoadAlerts()
        {
            // A disabled feature leaves the cache as it is.
            if (!CanShowAlerts) return;

            // async void, so nothing can await it; every failure goes to OnError and publishes no
            // list event, and if the local file load throws, the cache has already been replaced
            // from the API.
            try
            {
                var response = await _tradingApiClient.GetPriceAlerts();

                // Replaces the cache with the server list, dropping any entry added while the
                // request was awaited.
                _alerts = response.PriceAlerts.Select(e => new Alert(e)).ToList();

                // fill filenames from the local storage - they are not sent to api
                var localAlerts = _storageService.LoadText(AlertsFileName, FolderType.FirmSpecific).ToObject<Alert[]>();
                if (localAlerts.IsNotEmpty())
                {
                    foreach (var alert in _alerts)
                    {
                        // Matched by id; server alerts with no stored entry keep their default
                        // sound path, and stored entries for ids the server no longer returns are
                        // ignored.
                        var localAlert = localAlerts.FirstOrDefault(e => e.Id == alert.Id);
                        if (localAlert == null)
                        {
                            continue;
                        }
                        alert.SoundFilePath = localAlert.SoundFilePath;
                    }
                }

                RaiseListAlertListChanged();
            }
            catch (System.Exception ex)
            {
                OnError(ex);
            }
        }

        /// <summary>
        /// Gets string using specified key
        /// </summary>
        private string GetString(string key)
        {
            return _localizationRegistry.CurrentProvider.GetString(key);
        }
    }
}
