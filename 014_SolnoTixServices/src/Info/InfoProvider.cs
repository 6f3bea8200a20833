/*
 * Keeps an in-memory table of info records keyed by Guid. The table is loaded from the settings
 * service at login, then saved and cleared when logout begins. A record is created on its first
 * request, so GetInfo never returns null. Changed fires with the record key on creation, and with
 * Guid.Empty after each load, reset or clear.
 */
namespace SolnoTix.Services.Info
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IxneDor.Interfaces;
    using SolnoTix.Services.Events;
    using Prism.Events;

    public class InfoProvider<TRow> : IInfoProvider where TRow : AlgoInfo, new()
    {
        private readonly SettingsDataType _key;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Replaced wholesale on a successful load; otherwise it is cleared in place.
        /// </summary>
        private Dictionary<Guid, TRow> _statistics = new Dictionary<Guid, TRow>();

        public event EventHandler<InfoEventArgs> Changed;

        /// <summary>
        /// Set to true when login finds no saved data, so consumers can seed defaults.
        /// </summary>
        public bool IsNew { get; private set; }

        public InfoProvider(SettingsDataType key, ISettingsService settingsService, IEventAggregator aggregator)
        {
            _key = key;
            _settingsService = settingsService;
            aggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
        }

        /// <summary>
        /// The explicit implementations expose rows as AlgoInfo. GetAll copies into a new array, so
        /// callers can keep iterating while GetInfo adds records.
        /// </summary>
        AlgoInfo IInfoProvider.GetInfo(Guid key)
        {
            return GetInfo(key);
        }

        AlgoInfo[] IInfoProvider.GetAll()
        {
            return GetAll().Cast<AlgoInfo>().ToArray();
        }

        private TRow GetInfo(Guid key)
        {
            if (_statistics.TryGetValue(key, out TRow info))
            {
                return info;
            }
            info = new TRow
            {
                Key = key
            };
            _statistics[key] = info;
            OnChanged(key);

            return info;
        }

        private TRow[] GetAll()
        {
            return _statistics.Values.ToArray();
        }

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            switch (args.NewStatus)
            {
                case SessionManagement.SessionStatus.LoggedIn:
                    TRow[] statistics = _settingsService.LoadData<TRow[]>(_key);
                    if (statistics == null)
                    {
                        IsNew = true;
                        _statistics.Clear();
                    }
                    else
                    {
                        // ToDictionary throws if the saved array holds duplicate keys.
                        _statistics = statistics.ToDictionary(e => e.Key, e => e);
                    }
                    OnChanged(Guid.Empty);
                    break;

                case SessionManagement.SessionStatus.LogoutInProgress:
                    statistics = GetAll();
                    // The rows are persisted before the table is emptied.
                    _settingsService.SaveData(_key, statistics);
                    _statistics.Clear();
                    OnChanged(Guid.Empty);
                    break;
            }
        }

        private void OnChanged(Guid e)
        {
            Changed?.Invoke(this, new InfoEventArgs(e));
        }
    }
    
    
}
