/*
 * Fetches general and per-market news headlines and tracks which stories the user has read. Read
 * story ids live in an in-memory list. That list is loaded from storage at login, or at
 * construction if the session is already logged in, and saved back when logout begins. A timer,
 * restarted whenever server settings change, periodically publishes a news-changed event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.DateTimeManagement;
using IxneDor.Diagnostics;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using IxneDor.Business.Storage;
using Prism.Events;
using Calleria.Services;
using Calleria.Services.NewsServiceReference;
using System;

namespace SolnoTix.Services.News
{
    internal class NewsService : INewsService
	{
	    #region fields

		internal const string FileName = "ReadedNews";

		private readonly IStorageService _storageService;
		private readonly IEventAggregator _eventAggregator;
		private readonly ISession _session;
		private readonly ICalleriaClient _calleriaClient;
		private readonly INewsFilterBuilder _filterBuilder;
		private readonly ITimer _autoUpdateTimer;

		#endregion

		#region constructors

		/// <summary>
		/// Read story ids; only LoadState assigns this, so the read-state methods depend on a prior
		/// login.
		/// </summary>
		private List<string> _readIds;

		public NewsService(IStorageService storageService, IEventAggregator eventAggregator, ISession session, ICalleriaClient calleriaClient, INewsFilterBuilder filterBuilder, ITimer timer)
		{
			_storageService = storageService;
			_eventAggregator = eventAggregator;
			_session = session;
			_calleriaClient = calleriaClient;
			_filterBuilder = filterBuilder;
			_autoUpdateTimer = timer;

			eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
			eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(value =>
				{
					SetAutoUpdate();
				});

			if (session.Status == SessionStatus.LoggedIn)
			{
				LoadState();
			}

			SetAutoUpdate();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns an empty array when there are no server settings, no configured filter or no
		/// headlines.
		/// </summary>
		public async Task<News[]> GetNewsAsync(int maxResults)
		{
			if (_session.ServerSettings == null)
			{
				return new News[0];
			}

			var newsFilter = await _filterBuilder.BuildNewsFilter();

			if (newsFilter == null)
			{
				return new News[0];
			}

			var headlines = await _calleriaClient.GetNewsAsync(maxResults, new[] { newsFilter });

		    return headlines == null
		        ? new News[0]
                : ConvertNews(headlines);
		}

		public async Task<News[]> GetMarketNewsAsync(int marketId, int maxResults)
		{
			var marketNewsFilter = await _filterBuilder.BuildMarketNewsFilters(marketId);

			var headlines = await _calleriaClient.GetNewsAsync(maxResults, marketNewsFilter);

			return headlines == null
				? new News[0]
				: ConvertNews(headlines);
		}

		/// <summary>
		/// Marks the story read only after the detail request completes; the mark stays in memory
		/// until logout saves it.
		/// </summary>
		public async Task<NewsDetail> GetNewsDetailsAsync(string storyId)
		{
			var news = await _calleriaClient.GetNewsDetailAsync(storyId);

			SetIsRead(storyId);

			return new NewsDetail(news);
		}

		/// <summary>
		/// Idempotent: adding an id already present, or removing one that is absent, changes
		/// nothing.
		/// </summary>
		public void SetIsRead(string id, bool isRead = true)
		{
			var exist = _readIds.Contains(id);

			if (isRead)
			{
				if(!exist)
				{
					_readIds.Add(id);
				}
			}
			else if (exist)
			{
				_readIds.Remove(id);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Missing settings or a refresh period below 1 stop the timer. Otherwise the period is
		/// treated as minutes and used both as the first delay and as the repeat interval.
		/// </summary>
		private void SetAutoUpdate()
		{
			if (_session.ServerSettings == null || _session.ServerSettings.NewsRefreshPeriod < 1)
			{
				_autoUpdateTimer.Stop();
			}
			else
			{
				var interval = TimeConverter.ConvertMinuteToMilliseconds(_session.ServerSettings.NewsRefreshPeriod);

				_autoUpdateTimer.Init(interval, interval, OnAutoUpdateTimer);
				_autoUpdateTimer.Start();
			}
		}

		/// <summary>
		/// Publishes only a change notification; no news is fetched here.
		/// </summary>
		private void OnAutoUpdateTimer()
		{
			_eventAggregator.GetEvent<NewsChangedEvent>().Publish(System.EventArgs.Empty);
		}

		private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
		{
			if (args.NewStatus == SessionStatus.LogoutInProgress)
			{
				// Persisted at the start of logout so the read marks survive until the next login,
				// when LoadState reads the same file.
				_storageService.Save(FileName, FolderType.TempTimestampedFiles, _readIds);
			}

			if (args.NewStatus == SessionStatus.LoggedIn)
			{
				LoadState();
			}
		}

        private News[] ConvertNews(HeadlineMLTypeHL[] headlinesDTO)
        {
            var headLines = headlinesDTO.Select(e => new News(e))
                .ToArray();

            // A headline counts as unread unless its id is in the read list.
            headLines.ForEach(e => e.IsUnread = !_readIds.Contains(e.StoryId));

            return headLines;
	    }

		internal bool GetIsRead(string id)
		{
			return _readIds.Contains(id);
		}

		private void LoadState()
		{
			// A null load result starts an empty list.
			_readIds = _storageService.Load<List<string>>(FileName, FolderType.TempTimestampedFiles) ?? new List<string>();
		}
		#endregion
	}
}
