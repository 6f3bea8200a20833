/*
 * Extends the chart's trading-systems view model so that its attached command opens a dialog
 * listing the trading system objects on the chart, with the add button shown. The dialog gets a
 * method rather than a finished list, so rows are built from the chart's objects each time it is
 * called.
 */
using System.Linq;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.ViewModels.Dialogs.Algorithms;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using SolnoTix.UI.Views.Dialogs;

using Prism.Events;
using IxneDor.Interfaces.Localization;

namespace CydaFen.DeveloperModule.ViewModels
{
    public class StudioTradingSystemsViewModel : TradingSystemsViewModelBase
    {
        public StudioTradingSystemsViewModel(IInteractionService interactionService, 
            IInstrumentChartViewModel parentModel, 
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator) 
            : base(interactionService, parentModel, localizationRegistry, eventAggregator)
        {
        }

        protected override void OnAttachedExecuted()
        {
            // The method group is passed, not its result, so the dialog can read current rows.
            var dialogModel = new AttachedTradingSystemViewModel(GetAttachedTradingSystemsObjects, LocalizationRegistry, EventAggregator)
            {
                IsAddTradingSystemButtonVisible = true
            };

            InteractionService.ShowDialog<AttachedTradingSystemsView>(dialogModel);
        }

        private System.Collections.Generic.IEnumerable<AttachedTradingSystemDataRow> GetAttachedTradingSystemsObjects()
        {
            // Select is lazy, so each enumeration builds fresh rows pairing ParentModel with each
            // object; no trading systems gives an empty sequence.
            return Objects.ListAll<SolnoTix.Charts.ChartObjects.Implementations.TradingSystemObject>().Select(tradingSystem => new AttachedTradingSystemDataRow(ParentModel, tradingSystem));
        }
    }
}
