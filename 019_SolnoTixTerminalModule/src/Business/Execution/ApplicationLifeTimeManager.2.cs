/*
 * Extends the server lifetime manager so that a safe shutdown requested mid-session waits for the
 * session to end, and so that shutdown backs up workspaces and saves theme state. The constructor
 * subscribes OnSessionStatusChanged to session status changes on the UI thread. SafeShutdown shuts
 * down at once when the session is Inactive. When the session is InProgress, it hides the main
 * window and sets _safeShutdownInProgress instead. The status handler finishes the shutdown once
 * the status turns Inactive with that flag set. It also activates preloaded workspaces whenever
 * the status becomes Active.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Events;
using GALVENO.Services.Localization;
using SolnoTix.UI.Core;
using GALVENO.UI.Themes;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Queues;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using Microsoft.Practices.Prism.Events;
using Timer = System.Timers.Timer;

namespace SolnoTix.TerminalModule.Business.Execution
{
	public class ApplicationLifeTimeManager : ServerApplicationLifeTimeManagerBase
	{
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ITerminalWorkspaceService _workspaceService;
		private readonly ITerminalThemeRegistry _themeRegistry;
		/// <summary>
		/// Set by SafeShutdown while a session is InProgress; OnSessionStatusChanged reads it to
		/// finish the shutdown later.
		/// </summary>
		private bool _safeShutdownInProgress;

		public ApplicationLifeTimeManager(IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator, ITerminalWorkspaceService workspaceService,
			ISessionManager sessionManager, ILoginFlowManager loginFlowManager,
			Func<IEnumerable<IRunnable>> runnable, ILogger logger,
			IQueueFacade queueFacade, ILocalizationRegistry localization, IThemeRegistry themeRegistry,
			Func<IEnumerable<IBehavior>> behaviorsFactory)
			: base(runnable, logger, sessionManager, loginFlowManager, queueFacade, localization, eventAggregator, behaviorsFactory)
		{
			if (propertyRegistry == null) throw new ArgumentNullException("propertyRegistry");
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			if (workspaceService == null) throw new ArgumentNullException("workspaceService");
			_propertyRegistry = propertyRegistry;
			_workspaceService = workspaceService;
			// A direct cast: a theme registry that does not implement ITerminalThemeRegistry
			// throws InvalidCastException here, at construction time.
			_themeRegistry = (ITerminalThemeRegistry) themeRegistry;
			EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
		}

		public override void SafeShutdown()
		{
			// Only InProgress and Inactive are handled; any other status, Active included, leaves
			// the switch without doing anything.
			switch (SessionManager.Status)
			{
				case SessionStatus.InProgress:
					Application.Current.MainWindow.Visibility = Visibility.Collapsed;
					_safeShutdownInProgress = true;
					break;
				case SessionStatus.Inactive:
					base.SafeShutdown();
					break;
			}
		}

		protected override void OnShutdown()
		{
			if (SessionManager.Status == SessionStatus.Active)
			{
				DesktopWorkspacesSettings desktopWorkspacesSettings = _propertyRegistry.Properties.GlobalSettings.Workspaces;
				// The workspace backup is published only when saving on close is on and saving on
				// logout is off.
				if (desktopWorkspacesSettings.SaveOnClose && !desktopWorkspacesSettings.SaveOnLogout)
				{
					EventAggregator.GetEvent<BackupWorkspaceEvent>().Publish(null);
				}
			}
			_themeRegistry.SaveState();
			base.OnShutdown();
		}

		private void OnSessionStatusChanged(SessionStatusChangedEventArgs obj)
		{
			if (obj.NewStatus == SessionStatus.Active)
			{
				_workspaceService.ActivatePreloaded();
			}
			if (obj.NewStatus == SessionStatus.Inactive && _safeShutdownInProgress)
			{
				// Calls the base implementation rather than this override, so the status switch is
				// not entered again.
				base.SafeShutdown();
			}
		}
	}
}
