/*
 * Runs a given action on a thread-pool timer whose period comes from the server settings.
 * Initialize stores the interval getter and the action, and starts the timer at once if the
 * session already has settings. Every ServerSettingsChangedEvent re-reads the interval and
 * restarts or stops the timer. Dispose unsubscribes, disposes the timer and clears both delegates.
 */
using System;
using System.Threading;
using IxneDor.Logging;
using IxneDor.Monads;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using Prism.Events;

namespace SolnoTix.Services
{
	public sealed class AdvancedTimer : IAdvancedTimer
	{
		private readonly IEventAggregator _aggregator;
		private readonly ILogger _logger;
		private readonly ISession _session;
		private readonly Timer _timer;
		private GetTimerInterval _getTimerInterval;
		private Action _onTimerElapsed;

		public AdvancedTimer(IEventAggregator aggregator, ILogger logger, ISession session)
		{
			_aggregator = aggregator;
			_logger = logger;
			_session = session;

			_aggregator
				.GetEvent<ServerSettingsChangedEvent>()
				.Subscribe(InitializeTimer);

			_timer = new Timer(OnTimer);
		}

		public void Initialize(GetTimerInterval getInterval, Action onTimer)
		{
			_getTimerInterval = ArgumentCheck.CheckNull(getInterval, nameof(getInterval));
			_onTimerElapsed = ArgumentCheck.CheckNull(onTimer, nameof(onTimer));

			if (_session.ServerSettings != null)
				InitializeTimer(_session.ServerSettings);
		}

		private void InitializeTimer(IServerSettings serverSettings)
		{
			if (serverSettings != null)
			{
				var interval = _getTimerInterval(serverSettings);
				if (interval.HasValue)
				{
					// Due time zero gives an immediate first tick, then one tick per interval.
					_timer.Change(TimeSpan.Zero, interval.Value);
					return;
				}
			}

			// With null settings or no interval, -1 for both arguments stops the timer.
			_timer.Change(-1, -1);
		}

		private void OnTimer(object state)
		{
			try
			{
				// Exceptions are caught here because one escaping a thread-pool timer callback
				// would end the process.
				_onTimerElapsed?.Invoke();
			}
			catch (Exception ex)
			{
				_logger.Warning("Fail in CiTimer \n " + ex);
			}
		}


		public void Dispose()
		{
			_aggregator
				.GetEvent<ServerSettingsChangedEvent>()
				.Unsubscribe(InitializeTimer);

			_timer.Dispose();

			_getTimerInterval = null;
			_onTimerElapsed = null;
		}
	}
}
