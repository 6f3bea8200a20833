/*
 * Opens chart panels in the docking layout and reacts when the active pane changes. OpenChart
 * wraps a chart history item, its origin and an optional KPI ticket in a ChartState, which travels
 * inside a PanelInfo to the base OpenView. On each pane activation the base handling runs first.
 * If the pane has a DockableViewModel, that model is then activated and traced; when it is a chart
 * model, every chart model's IsInspected flag is cleared before the activation.
 */
using System;
using IxneDor.Collections;
using IxneDor.Logging;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Charts.Services.ChartHistory;
using GALVENO.UI.Core;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.InstrumentChart;
using Telerik.Windows.Controls;
using GALVENO.UI.Docking;
using SolnoTix.Services.Origins;

namespace SolnoTix.UI.Business.Docking
{
    public class ChartDockingService : DockingServiceBase
    {
       
        public ChartDockingService(Func<IViewFactory> viewFactory, Prism.Events.IEventAggregator eventAggregator, ILogger logger, IInteractionService interactionService)
            :base(viewFactory, eventAggregator, logger, interactionService)
        {
			
        }

        public void OpenChart(ChartHistoryItem obj, Origin origin, Guid? kpiTicket = null)
        {
            OpenChart(new ChartState(obj, kpiTicket) { Origin = origin });
        }

        /// <summary>
        /// Virtual, so a subclass can change how a prepared state becomes a panel; the KPI ticket
        /// is copied onto the PanelInfo as well as kept in the state.
        /// </summary>
        protected virtual void OpenChart(ChartState state)
        {
            var panelInfo = new PanelInfo(CommonViews.Chart) { State = state, KpiTicket = state.KpiTicket };
            OpenView(panelInfo);
        }

        protected override void OnActivePaneChanged(Telerik.Windows.Controls.RadPane currentActivePane, Telerik.Windows.Controls.RadPane previousActivePane)
        {
            base.OnActivePaneChanged(currentActivePane, previousActivePane);

            var viewModel = currentActivePane.GetModel<DockableViewModel>();

            if(viewModel != null)
            {
                if(viewModel is InstrumentChartViewModelBase)
                {
                    // Clearing runs before OnActivate, so the activated chart starts with the flag
                    // false like all the others.
                    FindModels<InstrumentChartViewModelBase>().ForEach(e => e.IsInspected = false);
                }

                viewModel.OnActivate();

                Logger.Trace("Activate panel {0}: {1}", viewModel.GetType().Name, currentActivePane.Title);
            }
        }
    }
}
