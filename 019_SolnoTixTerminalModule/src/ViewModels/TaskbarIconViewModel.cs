/*
 * Drives the tray icon: its tooltip shows the application title, and its commands exit, open
 * About, open help or maximize the main window. The icon signals session and auto-trading state.
 * Event aggregator subscriptions, all delivered on the UI thread, refresh the title on session and
 * localization changes and re-evaluate the icon on each local time change. The icon alternates
 * with the normal one while logged out (red dot) or while any chart indicator has auto-trade
 * enabled (green dot), and stays normal otherwise.
 */
using System.Drawing;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using System.Windows;
using IxneDor.Interfaces.Localization;
using SolnoTix.UI.Core;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using GoogleAnalytics;

namespace SolnoTix.TerminalModule.ViewModels
{
	public class TaskbarIconViewModel : ViewModelBase
	{
		/// <summary>
		/// BaseIcon must stay declared before the colored icons, since static initializers run in
		/// text order and CreateIcon reads it.
		/// </summary>
		internal static readonly Icon BaseIcon = new Icon(BrandedApplication.AppIcon, 16, 16);
		internal static readonly Icon DisconnectedIcon = CreateIcon(Color.Red);
		/// <summary>
		/// NormalIcon is the same instance as BaseIcon, because CreateIcon returns BaseIcon for a
		/// null color.
		/// </summary>
		internal static readonly Icon NormalIcon = CreateIcon(null);
		internal static readonly Icon AutoTradeIcon = CreateIcon(Color.Green);

		private readonly IInteractionService _interactionService;
		private readonly IApplicationLifetimeManager _lifetimeManager;
		private readonly ITerminalDockingService _dockingService;

		private readonly IServerRegistry _serverRegistry;
		private readonly ISession _session;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly IUrlService _urlService;
		private readonly IBrandedApplication _application;

		private string _toolTipText;
		private Icon _trayIcon;

		public bool IsHelpVisible
		{
			// Asks the URL service on every read; help shows only when its URL is non-empty.
			get { return !string.IsNullOrEmpty(_urlService.GetHelpUrl().Url); }
		}

		public string ToolTipText
		{
			get { return _toolTipText; }
			set { Set(ref _toolTipText, value, () => ToolTipText); }
		}

		public Icon TrayIcon
		{
			get { return _trayIcon; }
			set { Set(ref _trayIcon, value, () => TrayIcon); }
		}

		public IDelegateCommand ExitCommand { get; private set; }
		public IDelegateCommand AboutCommand { get; private set; }
		public IDelegateCommand HelpCommand { get; }
		public IDelegateCommand DoubleClickCommand { get; private set; }

		public TaskbarIconViewModel(
			IInteractionService interactionService,
			IApplicationLifetimeManager lifetimeManager,
			ITerminalDockingService dockingService,
			IServerRegistry serverRegistry,
			ISession session,
			ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator,
			IUrlService urlService,
			IBrandedApplication application)
		{
			_interactionService = interactionService;
			_lifetimeManager = lifetimeManager;
			_dockingService = dockingService;
			_serverRegistry = serverRegistry;
			_session = session;
			_localizationRegistry = localizationRegistry;
			_urlService = urlService;
			_application = application;

			eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(args => OnSessionStatusChanged(), ThreadOption.UIThread);
			eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(args => UpdateTitle(), ThreadOption.UIThread);
			eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged, ThreadOption.UIThread);

			ExitCommand = new DelegateCommandEx(OnExitCommand);
			AboutCommand = new DelegateCommandEx(OnAboutCommand);
			DoubleClickCommand = new DelegateCommandEx(OnDoubleClickCommand);
			// Help can execute only while IsHelpVisible holds; OnSessionStatusChanged re-raises
			// CanExecuteChanged for it.
			HelpCommand = new DelegateCommandEx(OnHelpCommand, () => IsHelpVisible);

			UpdateTitle();

			TrayIcon = NormalIcon;
		}

		private void OnHelpCommand()
		{
			_interactionService.ShowUrl(_urlService.GetHelpUrl());
		}

		private void OnAboutCommand()
		{

			_interactionService.ShowAboutDialog();
		}

		private void OnExitCommand()
		{
			_lifetimeManager.Shutdown();
		}

		private void OnDoubleClickCommand()
		{
			_interactionService.SetMainWindowsState(WindowState.Maximized);
		}

		private void OnLocalTimeChanged(System.DateTime obj)
		{
			// Each time event flips between the state icon and NormalIcon, so the icon blinks; for
			// example, while logged out it goes DisconnectedIcon, NormalIcon, DisconnectedIcon.
			if (_session.Status != SessionStatus.LoggedIn)
				ToggleNormalIcon(DisconnectedIcon);
			else if (HasAutotradeSystems())
				ToggleNormalIcon(AutoTradeIcon);
			else
				TrayIcon = NormalIcon;
		}

		private bool HasAutotradeSystems()
		{
			foreach (var chart in _dockingService.GetCharts())
			{
				// Stops at the first indicator with auto-trade enabled on any chart.
				foreach (var adapter in chart.TradingSystemRunner.GetAllIndicators())
				{
					if (adapter.AutoTradeEnabled)
						return true;
				}
			}
			return false;
		}

		private void ToggleNormalIcon(Icon newIcon)
		{
			// Compares against the same static instance, so any icon other than newIcon, including
			// the other colored one, switches straight to newIcon.
			TrayIcon = TrayIcon == newIcon ? NormalIcon : newIcon;
		}

		private void UpdateTitle()
		{
			ToolTipText = ShellViewModel.GetApplicationTitle(_serverRegistry, _session, _localizationRegistry, _application);
		}

		private void OnSessionStatusChanged()
		{
			UpdateTitle();
			// Notifies bindings and the command so help visibility and its enabled state are
			// re-evaluated after the session changes.
			OnPropertyChanged(nameof(IsHelpVisible));
			HelpCommand.RaiseCanExecuteChanged();
		}

		private static Icon CreateIcon(Color? color)
		{
			if (!color.HasValue)
				return BaseIcon;

			var bitmap = BaseIcon.ToBitmap();
			using (var drawing = Graphics.FromImage(bitmap))
			{
				// Draws a 6x6 dot at offset 8,8, filling the lower right corner of the 16x16 base
				// bitmap.
				drawing.FillEllipse(new SolidBrush(color.Value), 8, 8, 6, 6);
			}

			return Icon.FromHandle(bitmap.GetHicon());
		}
	}
}
