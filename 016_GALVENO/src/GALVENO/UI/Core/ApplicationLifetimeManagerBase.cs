/*
 * Starts and stops the application's background runnables and ties shutdown to operating-system
 * session events. Start creates the behaviors, then on a pool thread builds a de-duplicated list
 * of runnables and starts each one. Shutdown, whether called from code or from a session-ending
 * event, marks the manager stopped, stops whatever was started and shuts the application down. A
 * lock around _services and the _stopped flag decides whether start or shutdown wins when the two
 * race.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Interfaces;
using Microsoft.Win32;

namespace GALVENO.UI.Core
{
	public class ApplicationLifetimeManagerBase : IApplicationLifetimeManager
	{
		private Func<IEnumerable<IRunnable>> _factoryRunnables;
		private readonly Func<IEnumerable<IBehavior>> _factoryBehaviors;
		private readonly IThreadPool _threadPool;
		protected IApplication Application { get; }
		protected ILogger Logger { get; }
		private IRunnable[] _services;
		private readonly object _servicesLock = new object();
		/// <summary>
		/// Volatile because the starting loop reads it outside the lock while shutdown may set it
		/// from another thread.
		/// </summary>
		private volatile bool _stopped;

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		public ApplicationLifetimeManagerBase(
			ILogger logger,
			Func<IEnumerable<IRunnable>> factoryRunnables,
			Func<IEnumerable<IBehavior>> factoryBehaviors,
			IApplication application,
			IThreadPool threadPool
			)
		{
			_factoryRunnables = factoryRunnables;

			this.Logger = logger;
			_factoryBehaviors = factoryBehaviors;
			this.Application = application;
			_threadPool = threadPool;
			SystemEvents.SessionEnding += SystemEvents_OnSessionEnding;
			SystemEvents.PowerModeChanged += SystemEvents_OnPowerModeChanged;
		}

		private void SystemEvents_OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			Logger.Warning("Operating System Events: Power Mode was changed {0}", e.Mode);
		}

		private void SystemEvents_OnSessionEnding(object sender, SessionEndingEventArgs e)
		{
			Logger.Warning("Operating System Events: {0} process started", e.Reason);
			// The session end is cancelled only when shutdown reports failure. The base OnShutdown
			// always returns true, so only an override returning false keeps the session alive.
			e.Cancel = !Shutdown();
		}

		public bool Shutdown()
		{
			Logger.Info("Shutdown requested");
			return OnShutdown();
		}

		public virtual void Start()
		{
			// The returned behaviors are not kept; only the call itself happens here.
			_factoryBehaviors();
			_threadPool.QueueUserWorkItem(x =>
			{
				IRunnable[] services;
				lock (_servicesLock)
				{
					// If shutdown has already run, no runnables are created at all.
					if (_stopped)
						return;
					services = _services = _factoryRunnables().Distinct().ToArray();
				}
				foreach (var runnable in services)
				{
					// Checked between runnables so that a shutdown during startup stops further
					// launches. A failing Start is logged and the loop moves on to the next
					// runnable.
					if (_stopped)
						break;
					try
					{
						Logger.Trace("Starting runner {0}", runnable.GetType().Name);
						runnable.Start();
                        Logger.Trace("Runner started {0}", runnable.GetType().Name);
                    }
                    catch (Exception ex)
					{
						Logger.Warning(ex);
					}
				}
			});
		}

		public virtual void SafeShutdown()
		{
			Shutdown();
		}

		protected virtual bool OnShutdown()
		{
			// detach event handlers
			SystemEvents.SessionEnding -= SystemEvents_OnSessionEnding;
			SystemEvents.PowerModeChanged -= SystemEvents_OnPowerModeChanged;

            Logger.Trace("Start stopping runners");
            IRunnable[] services;
            lock (_servicesLock)
            {
                _stopped = true;
                services = _services;
                _services = null;
                _factoryRunnables = null;
            }
            // Null when Start's work item has not yet built the list.
            if (services != null)
                services.ForEach(StopService);
            Logger.Trace("End stopping runners");

            Logger.Info("Shutdown application");
			Application.Shutdown();
			Logger.Info("Application shutdowned");
			return true;
        }

        private void StopService(IRunnable runnable)
        {
            try
            {
                Logger.Trace("Stopping runner {0}", runnable.GetType().Name);
                runnable.Stop();
                Logger.Trace("Runner stopped {0}", runnable.GetType().Name);
            }
            catch (Exception ex)
			{
				Logger.Warning(ex);
			}
		}
	}
}
