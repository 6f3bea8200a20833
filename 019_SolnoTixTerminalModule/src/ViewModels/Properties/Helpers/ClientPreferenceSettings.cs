/*
 * Keeps the user's client preferences in step with the trading server. When server settings
 * arrive, the object seeds two values from them, loads the stored preferences, copies each known
 * entry into its properties and publishes ClientPreferenceLoadedEvent. Writes go back through
 * SaveClientPreference in three ways: Save sends the hedge and alert flags when dirty, a trading
 * account change sends the amalgamation flag and PII messages, and the start of logout sends those
 * plus the market dictionaries and the email flag. Each path reads the last server settings, so
 * their flags decide which preferences are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.UI.Business.PropertyRegistry;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using IxneDor.Tasks;
using SolnoTix.Services.DataObjectsV2.Requests;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public partial class ClientPreferenceSettings : SettingsBase, IClientPreferenceSettings
    {
        private readonly ITradingApiService _tradingApiService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Last server settings received; null until the first ServerSettingsChanged event, and
        /// every save path checks it before reading its flags.
        /// </summary>
        private IServerSettings _settings;
        private bool _hedge;
        private bool _alertsEmail;
        private bool _alertsPushNotification;

        public bool Hedge
        {
            get => _hedge;
            set => Set(ref _hedge, value);
        }

        public bool AlertsEmail
        {
            get => _alertsEmail;
            set => Set(ref _alertsEmail, value);
        }

        public bool AlertsPushNotification
        {
            get => _alertsPushNotification;
            set => Set(ref _alertsPushNotification, value);
        }

        public bool? RecogniaSendEmail { get; set; }

        public bool ExpandAmalgamatedPositions { get; set; }

        public Dictionary<int, decimal?> MarketQuantities { get; set; }

        public Dictionary<int, int?> MarketPriceTolerances { get; set; }

        public Dictionary<int, DateTime?> PiiMessages { get; internal set; }

        public ClientPreferenceSettings(ITradingApiService tradingApiService, IEventAggregator eventAggregator)
        {
            _tradingApiService = tradingApiService;
            _eventAggregator = eventAggregator;
            // Turns on the dirty tracking that Save checks through IsDirty; Hedge, AlertsEmail and
            // AlertsPushNotification are written through Set, and they are the values Save sends.
            TrackIsDirty = true;

            // Starts empty, unlike the two market dictionaries, so PiiMessages is non-null before
            // any load; the loader keeps it non-null as well.
            PiiMessages = new Dictionary<int, DateTime?>();

            eventAggregator.GetEvent<ServerSettingsChangedEvent>().SubscribeTask(OnServerSettingsChanged);
            eventAggregator.GetEvent<SessionStatusChangedEvent>().SubscribeTask(OnSessionStatusChangedEvent);
            eventAggregator.GetEvent<BeforeTradingAccountChangingEvent>().SubscribeTask(OnBeforeTradingAccountChanging);
        }

        public System.Threading.Tasks.Task Save()
        {
            if (!IsDirty)
            {
                return TaskHelper.CompletedTask;
            }

            // The flag is cleared before the settings check, so a call made while no server
            // settings are known also clears it and sends nothing.
            ResetDirty();

            if (_settings == null)
            {
                return TaskHelper.CompletedTask;
            }

            var taskList = new List<System.Threading.Tasks.Task>();

            // Hedge is sent only for FIFO accounts; the alert flags only when price alerts are
            // shown, with the email flag further gated by ShowPriceAlertsEmail. If no flag is set
            // the list stays empty and WhenAll completes at once.
            if (_settings.AccountSettingIsFifo)
            {
                taskList.Add(_tradingApiService.TradingApiV2.SaveClientPreference(new SaveClientPreferenceRequestDTOv2(ClientPreferenceType.HedgePreference, Hedge)));
            }


            if (_settings.ShowPriceAlerts)
            {
                if (_settings.ShowPriceAlertsEmail)
                {
                    taskList.Add(_tradingApiService.TradingApiV2.SaveClientPreference(new SaveClientPreferenceRequestDTOv2(ClientPreferenceType.AlertsEmail, AlertsEmail)));
                }

                taskList.Add(_tradingApiService.TradingApiV2.SaveClientPreference(new SaveClientPreferenceRequestDTOv2(ClientPreferenceType.AlertsPushNotification, AlertsPushNotification)));
            }

            return System.Threading.Tasks.Task.WhenAll(taskList);
        }

        /// <summary>
        /// Runs before the trading account switches, sending the amalgamated-positions flag and,
        /// when the server shows the PII message, the PII dictionary; null settings count as false.
        /// </summary>
        private System.Threading.Tasks.Task OnBeforeTradingAccountChanging(BeforeSessionChangingEventArgs args)
        {
            var saveTasks = new List<System.Threading.Tasks.Task>
            {
                GetSaveTask(ClientPreferenceType.ExpandAmalgamatedPositions, ExpandAmalgamatedPositions)
            };

            if (_settings?.ShowPlatformPiiMessage ?? false)
            {
                saveTasks.Add(GetSaveTask(ClientPreferenceType.PiiMessages, PiiMessages));
            }

            return System.Threading.Tasks.Task.WhenAll(saveTasks);
        }

        private System.Threading.Tasks.Task OnSessionStatusChangedEvent(SolnoTix.Services.Events.SessionStatusChangedEventArgs args)
        {
            // This handler saves only when logout starts. Every other status change completes
            // immediately without calling the server.
            if (args.NewStatus != SessionStatus.LogoutInProgress)
            {
                return TaskHelper.CompletedTask;
            }

            var saveTasks = new List<System.Threading.Tasks.Task>
            {
                GetSaveTask(ClientPreferenceType.ExpandAmalgamatedPositions, ExpandAmalgamatedPositions),
                GetSaveTask(ClientPreferenceType.RecogniaSendEmail, RecogniaSendEmail)
            };

            // The dictionaries are sent as arrays of [key, value] pairs. A dictionary that was
            // never loaded from the server is still null and is not sent.
            if (MarketQuantities != null)
            {
                // For example {5: 1.5, 7: null} is sent as [[5, 1.5], [7, null]].
                var qaps = MarketQuantities.Select(e => new object[] { e.Key, e.Value }).ToArray();
                saveTasks.Add(GetSaveTask(ClientPreferenceType.MarketQuantities, qaps));
            }

            if (MarketPriceTolerances != null)
            {
                object[][] maps = MarketPriceTolerances.Select(e => new object[] { e.Key, e.Value }).ToArray();
                saveTasks.Add(GetSaveTask(ClientPreferenceType.MarketPriceTolerances, maps));
            }

            if (_settings?.ShowPlatformPiiMessage ?? false)
            {
                saveTasks.Add(GetSaveTask(ClientPreferenceType.PiiMessages, PiiMessages));
            }

            return System.Threading.Tasks.Task.WhenAll(saveTasks);
        }

        public override void SetDefaultState()
        {
            base.SetDefaultState();
            Hedge = false;
            AlertsEmail = true;
            AlertsPushNotification = true;
        }

        /// <summary>
        /// Wraps one preference type and value in a v2 request and returns the server call's task;
        /// the value is passed as is, so callers shape it first.
        /// </summary>
        private System.Threading.Tasks.Task<SolnoTix.Services.DataObjects.Responses.SaveClientPreferenceResponseDTO> GetSaveTask(ClientPreferenceType type, object value)
        {
            return _tradingApiService.TradingApiV2.SaveClientPreference(new SaveClientPreferenceRequestDTOv2(type, value));
        }

        private async System.Threading.Tasks.Task OnServerSettingsChanged(IServerSettings settings)
        {
            // Stored before the null check, so a null payload also clears the settings and later
            // saves skip their flag checks.
            this._settings = settings;
            if (settings == null)
            {
                return;
            }

            // These two server flags seed the values; a stored preference read below overrides
            // them.
            AlertsEmail = settings.ShowPriceAlertsEmail;
            ExpandAmalgamatedPositions = settings.ExpandAop;

            var result = await GetClientPreferences(settings);


            foreach (var e in result.ClientPreferences)
            {
                // Entries without a type are skipped; an unknown type throws, which ends the loop
                // before the loaded event is published.
                if (!e.Key.HasValue)
                {
                    continue;
                }

                switch (e.Key.Value)
                {
                    case ClientPreferenceType.HedgePreference:
                        Hedge = (bool)e.Value;
                        break;
                    case ClientPreferenceType.MarketQuantities:
                        MarketQuantities = (Dictionary<int, decimal?>)e.Value;
                        break;
                    case ClientPreferenceType.MarketPriceTolerances:
                        MarketPriceTolerances = (Dictionary<int, int?>)e.Value;
                        break;
                    case ClientPreferenceType.RecogniaSendEmail:
                        RecogniaSendEmail = (bool?)e.Value;
                        break;
                    case ClientPreferenceType.ExpandAmalgamatedPositions:
                        ExpandAmalgamatedPositions = (bool)e.Value;
                        break;
                    case ClientPreferenceType.AlertsEmail:
                        AlertsEmail = (bool)e.Value;
                        break;
                    case ClientPreferenceType.AlertsPushNotification:
                        AlertsPushNotification = (bool)e.Value;
                        break;
                    case ClientPreferenceType.PiiMessages:
                        // A null stored value becomes an empty dictionary so PiiMessages stays
                        // non-null.
                        PiiMessages = (Dictionary<int, DateTime?>)e.Value ?? new Dictionary<int, DateTime?>();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Published only after every entry is applied, so subscribers see the loaded values.
            _eventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Publish(this);
        }
    }
}
