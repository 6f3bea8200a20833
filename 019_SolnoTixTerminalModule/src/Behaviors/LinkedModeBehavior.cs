/*
 * Keeps the terminal's "linked mode" consistent across charts, the news list and order form
 * dialogs. When the selected marker changes, it activates on the UI thread each floating chart in
 * linked mode, the first news list if it is linked, and each open linked order form. When a chart
 * or an order form turns linked mode on, linked mode is switched off on all other charts or on all
 * other open order forms. Turning linked mode off changes nothing elsewhere.
 */
using System.Linq;
using IxneDor.Collections;
using GALVENO.Services;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using Prism.Events;

namespace SolnoTix.TerminalModule.Behaviors
{
    public class LinkedModeBehavior : IBehavior
    {
        private readonly ITerminalDockingService _dockingService;
        private readonly IInteractionService _interactionService;

        public LinkedModeBehavior(IEventAggregator eventAggregator, ITerminalDockingService dockingService, IInteractionService interactionService)
        {
            _dockingService = dockingService;
            _interactionService = interactionService;

            eventAggregator.GetEvent<LinkModeChangedEvent>().Subscribe(OnLinkModeChangedEvent);
            // The marker handler activates views, so it is marshalled to the UI thread; the link
            // mode handler runs on Prism's default thread option.
            eventAggregator.GetEvent<SelectedMarkerChangedEvent>().Subscribe(OnSelectedMarkerChangedEvent, ThreadOption.UIThread);
        }

        private void OnSelectedMarkerChangedEvent(SelectedMarkerChangedEventArgs obj)
        {
            // Charts that are linked but docked rather than floating are not activated here.
            foreach (var chart in _dockingService.FindModels<ITerminalChartViewModel>().Where(m => m.LinkedMode && m.IsFloating))
            {
                _dockingService.ActivateModel(chart);
            }

            // Only the first news list model found is considered, even if more exist.
            var newsList = _dockingService.FindModels<NewsListViewModel>().FirstOrDefault();
            if (newsList != null && newsList.LinkedMode)
            {
                _dockingService.ActivateModel(newsList);
            }

            // Dialogs that are not order forms are filtered out by OfType before the linked check.
            foreach (var dialogViewModel in _interactionService.OpenedDialogViewModels.OfType<IOrderFormViewModel>().Where(e => e.LinkedMode))
            {
                dialogViewModel.ActivateView();
            }
        }

        private void OnLinkModeChangedEvent(LinkModeChangedEventArgs args)
        {
            // Only enabling is handled, because disabling one view never needs to change the
            // others.
            if (!args.Enabled)
            {
                return;
            }

            // Both casts are tried independently, so a sender that is both a chart and an order
            // form would clear both groups.
            var linkBehaviourHost = args.Sender as ITerminalChartViewModel;
            if (linkBehaviourHost != null)
            {
                // Except removes the sender itself, so every other chart is unlinked and the
                // sender keeps its new state.
                _dockingService.GetCharts().Except(new[] { linkBehaviourHost }).Foreach(e => e.LinkedMode = false);
            }

            var dialogLinkBehaviourHost = args.Sender as IOrderFormViewModel;
            if (dialogLinkBehaviourHost != null)
            {
                // Same rule for open order form dialogs: the sender stays linked and all the
                // others are unlinked.
                this._interactionService.OpenedDialogViewModels.OfType<IOrderFormViewModel>().Except(new[] { dialogLinkBehaviourHost }).Foreach(e => e.LinkedMode = false);
            }
        }
    }
}
