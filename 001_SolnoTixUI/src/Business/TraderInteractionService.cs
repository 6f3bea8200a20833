/*
 * Extends the shared interaction service with a chart-properties dialog and closes dialogs on
 * logout. The constructor subscribes to session-status changes. When the status becomes LoggedOut,
 * every dialog view model in OpenedDialogViewModels gets a DialogResult of false.
 */
namespace SolnoTix.UI.Business
{
    using System;
    using IxneDor.Collections;
    using IxneDor.Interfaces;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Logging;
    using GALVENO.Services;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Controls;
    using SolnoTix.Controls.Services;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.SessionManagement;
    using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
    using LightInject;

    public class TraderInteractionService : InteractionService, ITraderInteractionService
    {
        public TraderInteractionService(
            IContainer container,
            ILocalizationRegistry localizationRegistry,
            ILogger logger,
            IDispatcher dispatcher,
            Prism.Events.IEventAggregator eventAggregator,
            IWindowsManager windowsManager,
            IApplication application,
            IWebClient webClient)
            : base(container, localizationRegistry, logger, dispatcher, eventAggregator, windowsManager, application, webClient)
        {
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
        }

        /// <summary>
        /// Resolves a TAdapter from the container and then runs the optional initializer. Next it
        /// attaches the adapter to the chart, and finally passes the adapter and model to the base
        /// ShowPropertiesDialog, whose result is returned. Because the initializer runs first, its
        /// settings are in place before the adapter is bound to the chart.
        /// </summary>
        public bool? ShowPropertiesDialog<TAdapter, TModel>(TModel model, IInstrumentChartViewModel chartViewModel, Action<TAdapter> initializer = null)
            where TAdapter : IChartObjectPropertyAdapterViewModel<TModel>
        {
            var adapter = Container.GetInstance<TAdapter>();

            if (initializer != null)
            {
                initializer(adapter);
            }

            adapter.AttachToChart(chartViewModel);

            return ShowPropertiesDialog(adapter, model);
        }

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            // Only a transition to LoggedOut is handled; other statuses leave open dialogs
            // untouched. Setting false marks each dialog as cancelled rather than confirmed.
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                OpenedDialogViewModels.ForEach(e => e.DialogResult = false);
            }
        }
    }
}
