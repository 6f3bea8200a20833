/*
 * Extends the trader interaction service in three ways: a properties dialog that loads an extra
 * resource dictionary, analytics tracking of dialog views, and closing of open dialogs when server
 * settings turn features off. Each ServerSettingsChangedEvent is checked for the news panel, price
 * alerts and backtesting flags. For each flag that is false, open dialogs of the matching view
 * types are given a false DialogResult.
 */
namespace SolnoTix.TerminalModule.Business
{
	using System;
	using System.Linq;
	using SolnoTix.Controls;
	using SolnoTix.Services.Events;
	using SolnoTix.Services.Settings;
	using SolnoTix.UI.Business;
	using IxneDor.Collections;
	using IxneDor.Interfaces;
	using IxneDor.Interfaces.Localization;
	using IxneDor.Logging;
	using GALVENO.Services;
	using GALVENO.UI.Core;
	using GALVENO.UI.Interfaces;
	using GALVENO.UI.Views;
	using SolnoTix.TerminalModule.Views.Docking;
	using GoogleAnalytics.Services;
	using Prism.Events;

	public class TerminalInteractionService : TraderInteractionService
	{
		private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;

		public TerminalInteractionService(IContainer container, ILocalizationRegistry localizationRegistry, ILogger logger, IDispatcher dispatcher, IEventAggregator eventAggregator, IGoogleAnalyticsFacade googleAnalyticsFacade, IWindowsManager windowsManager, IApplication application, IWebClient webClient)
			: base(container, localizationRegistry, logger, dispatcher, eventAggregator, windowsManager, application, webClient)
		{
			_googleAnalyticsFacade = googleAnalyticsFacade;

			eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
		}

		public override bool? ShowPropertiesDialog(IDialogViewModel model)
		{
			var view = new PropertiesView(model);
			// The dictionary is merged into this view's own resources, so it affects only this
			// dialog and not the whole application.
			view.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary
			{
				Source = new Uri("pack://application:,,,/SolnoTix.UI;component/Views/PropertiesViewResources.xaml")
			});

			return this.ShowDialog(view, model);
		}

		protected override void TrackDialogView(IDialogViewModel model)
		{
			base.TrackDialogView(model);

			// Dialogs without a ViewType get only the base tracking and are not sent to analytics.
			if (model.ViewType != null)
			{
				_googleAnalyticsFacade.TrackView(model.ViewType);
			}
		}

		private void OnServerSettingsChanged(IServerSettings serverSettings)
		{
			// A null settings object is ignored, so no dialogs are closed.
			if (serverSettings == null)
			{
				return;
			}

			if (!serverSettings.AllowNewsPanel)
			{
				this.CloseDialogsByType(TerminalDialogViews.NewsViewer);
			}

			if (!serverSettings.ShowPriceAlerts)
			{
				this.CloseDialogsByType(
					TerminalDialogViews.Alert,
					TerminalDialogViews.TriggeredAlert);
			}

			if (!serverSettings.BackTestAllowed)
			{
				this.CloseDialogsByType(TerminalDialogViews.StrategyBacktester);
			}
		}

		private void CloseDialogsByType(params ViewType[] types)
		{
			// Every open dialog whose ViewType matches any of the given types gets DialogResult
			// false. When nothing matches, nothing changes.
			this.OpenedDialogViewModels.Where(e => types.Contains(e.ViewType)).ForEach(e => e.DialogResult = false);
		}
	}
}
