/*
 * Localization registry that adds server lookup texts on top of the XML string resources embedded
 * in the assembly. At construction it loads the lookup cache from settings, falling back to the
 * embedded default, and subscribes to session status changes. On each login it checks the last
 * refresh; unless that was under seven days ago, it requests order status reason lookups for every
 * available language in parallel. It then merges the responses into the cache, stamps the refresh
 * time and saves the cache back to settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Interfaces;
using IxneDor.Tasks;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace SolnoTix.Services.Localization
{
	public class TraderLocalizationRegistry : LocalizationRegistry, ITraderLocalizationRegistry
	{
		internal const int UpdatePeriodDays = 7;
		private readonly ILocalizationService _service;
		private readonly ISettingsService _settingsService;
		private readonly ITimeService _timeService;
		private readonly ITradingApiService _tradingApiService;
		private readonly LookupCache _lookups;

		/// <summary>
		/// True only when a refresh time is recorded and it lies less than 7 days before the
		/// current UTC time; a missing time forces an update. For example, 3 days ago skips the
		/// update and 8 days ago refreshes. A future timestamp gives a negative span and is also
		/// skipped.
		/// </summary>
		private bool SkipLookupUpdate
		{
			get
			{
				DateTime utcNow = _timeService.UtcNow;
				DateTime? lastOrderStatusReasonUpdate = _lookups.LastOrderStatusReasonUpdate;
				TimeSpan? timeSpan = lastOrderStatusReasonUpdate == null ? null : new TimeSpan?(utcNow - lastOrderStatusReasonUpdate.Value);
				if (timeSpan == null)
				{
					return false;
				}
				return timeSpan.Value.TotalDays < 7.0;
			}
		}
		public TraderLocalizationRegistry(IEventAggregator eventAggregator, ILocalizationService service,
			ISettingsService settingsService, ITimeService timeService, ITradingApiService tradingApiService)
			: base(eventAggregator, service, new XmlLocalizationLoader(typeof(TraderLocalizationRegistry).Assembly, ".Localization.Localization.xml", typeof(GALVENO.Services.Localization.AutoGenerate.Localization)))
		{
			_service = service;
			_settingsService = settingsService;
			_timeService = timeService;
			_tradingApiService = tradingApiService;
			_lookups = GetLocalCache() ?? LookupCache.CreateDefault();
			eventAggregator.GetEvent<SessionStatusChangedEvent>().SubscribeTask(OnSessionStatusChanged);
		}

		public IDictionary<int, string> GetLookups(SystemLookupType type, int? language = null)
		{
			// With no language given, this uses the current provider's culture id; it returns null
			// if that culture or type is not cached.
			return _lookups.GetLookups(language ?? base.CurrentProvider.CultureId, type);
		}

		public string GetLookupText(SystemLookupType type, int id, int? language = null)
		{
			var dictionary = GetLookups(type, language);
			// The null-conditional call yields null when no table exists for the type and
			// language.
			return dictionary?.GetValueOrDefault(id);
		}

		private Task OnSessionStatusChanged(SessionStatusChangedEventArgs args)
		{
			if (args.NewStatus != SessionStatus.LoggedIn || SkipLookupUpdate)
			{
				return TaskHelper.CompletedTask;
			}
			// UpdateCache runs after all requests complete. If any request faulted, reading Result
			// there throws, so neither the time stamp nor the save happens.
			return Task.WhenAll(_service.Languages.Select(e => e.CultureId).Select(GetLookupTask)).ContinueWith(UpdateCache);
		}

		private void UpdateCache(Task<ApiLookupResponseDTO[]> loadLookupsTask)
		{
			// LookupCache.UpdateCache ignores responses with a null list, but the time is stamped
			// regardless, which postpones the next refresh by 7 days.
			loadLookupsTask.Result.ForEach(_lookups.UpdateCache);
			_lookups.LastOrderStatusReasonUpdate = _timeService.UtcNow;
			_settingsService.SaveData(SettingsDataType.LookupCache, _lookups);
		}

		private LookupCache GetLocalCache()
		{
			return _settingsService.LoadData<LookupCache>(SettingsDataType.LookupCache);
		}

		private Task<ApiLookupResponseDTO> GetLookupTask(int cultureId)
		{
			return _tradingApiService.GetSystemLookup(SystemLookupType.OrderStatusReason, cultureId);
		}
	}
}
