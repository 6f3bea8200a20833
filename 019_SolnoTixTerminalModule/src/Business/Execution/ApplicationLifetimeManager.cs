/*
 * Extends the server lifetime manager so that a shutdown requested during logout waits for the
 * logout to finish. While logout is in progress, SafeShutdown hides the main window and sets a
 * flag. The session-status handler runs on the UI thread and completes the shutdown once the
 * status reaches LoggedOut. Reaching LoggedIn activates the preloaded workspace. On shutdown while
 * logged in, a workspace backup is published when save-on-close is on and save-on-logout is off,
 * and theme state is saved before the base shutdown runs.
 */
namespace SolnoTix.TerminalModule.Business.Execution
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using SolnoTix.TerminalModule.Business.Events;
	using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
	using SolnoTix.TerminalModule.Business.Workspaces;
	using SolnoTix.TerminalModule.Interfaces;
	using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
	using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
	using SolnoTix.Services;
	using SolnoTix.Services.Events;
	using SolnoTix.Services.Interfaces;
	using SolnoTix.Services.SessionManagement;
	using IxneDor.Interfaces;
	using IxneDor.Logging;
	using GALVENO.Services;
	using SolnoTix.UI.Core;
	using GALVENO.UI.Interfaces;
	using GALVENO.UI.Themes;
	using Prism.Events;

	public class ApplicationLifetimeManager : ServerApplicationLifetimeManagerBase
	{
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ITerminalWorkspaceService _workspaceService;
		private readonly ITerminalThemeRegistry _themeRegistry;

		/// <summary>
		/// Set only by SafeShutdown while logout is in progress, and never reset here. It tells
		/// OnSessionStatusChanged to finish the shutdown when LoggedOut arrives.
		/// </summary>
		private bool _safeShutdownInProgress;

		public ApplicationLifetimeManager(
			IPropertyRegistry propertyRegistry,
			IEventAggregator eventAggregator,
			ITerminalWorkspaceService workspaceService,
			ILoginFlowManager loginFlowManager,
			Func<IEnumerable<IRunnable>> runnable,
			ILogger logger, IThemeRegistry themeRegistry,
			Func<IEnumerable<IBehavior>> behaviorsFactory,
			IApplication application,
			IThreadPool threadPool,
			ISession session) : 
			base(logger, loginFlowManager, eventAggregator, behaviorsFactory, runnable, application, threadPool, session)
		{
			this._propertyRegistry = propertyRegistry;
			_workspaceService = workspaceService;
			// The cast throws InvalidCastException if the supplied registry is not an
			// ITerminalThemeRegistry.
			this._themeRegistry = (ITerminalThemeRegistry)themeRegistry;

			this.EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
		}

		public override void SafeShutdown()
		{
			this.Logger.Info("Safe shutdown requested");

			// Any other status, such as LoggedIn, matches neither case, so the request does
			// nothing here.
			switch (this.Session.Status)
			{
				case SessionStatus.LogoutInProgress:
					{
						this.Application.MainWindow.Visibility = Visibility.Collapsed;
						_safeShutdownInProgress = true;
					}
					break;
				case SessionStatus.LoggedOut:
					base.SafeShutdown();
					break;
			}
		}

		protected override bool OnShutdown()
		{
			if (this.Session.Status == SessionStatus.LoggedIn)
			{
				var settings = _propertyRegistry.Properties.GlobalSettings.Workspaces;
				// When SaveOnLogout is also true, no backup is published at this point.
				if (settings.SaveOnClose && !settings.SaveOnLogout)
				{
					//Backup workspace before shutdown
					EventAggregator.GetEvent<BackupWorkspaceEvent>().Publish(null);
				}
			}

			// Theme state is saved on every shutdown, whatever the session status.
			this._themeRegistry.SaveState();

			return base.OnShutdown();
		}

		private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
		{
			if (args.NewStatus == SessionStatus.LoggedIn)
			{
				_workspaceService.ActivatePreloaded();
			}

			// A LoggedOut status that arrives without a pending safe shutdown does not shut
			// anything down.
			if (args.NewStatus == SessionStatus.LoggedOut && _safeShutdownInProgress)
			{
				base.SafeShutdown();
			}
		}
	}
}
