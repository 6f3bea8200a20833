/*
 * Base for dialogs that list algorithms attached to charts. On load it fills Items from the
 * ObjectSource delegate, and each selection change re-evaluates whichever commands a subclass has
 * assigned. Subclasses set the commands, may set DefaultChart as the target for additions, and
 * call RefreshItems after changing the underlying data.
 */
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedAlgorithmViewModel<TObject>: DialogListViewModel<TObject>
    {
        private readonly ObjectSource<TObject> _objectSource;

        public IDelegateCommand AddCommand { get; protected set; }

        public IDelegateCommand DeleteCommand { get; protected set; }

        public IDelegateCommand PropertiesCommand { get; protected set; }

        public IDelegateCommand ShowEventsCommand { get; protected set; }

        public IInstrumentChartViewModel DefaultChart { get; set; }

        public AttachedAlgorithmViewModel
        (
            ObjectSource<TObject> objectSource,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator
        )
            : base(localizationRegistry, eventAggregator)
        {
            _objectSource = objectSource;
        }

        public override void OnLoad()
        {
            base.OnLoad();

            RefreshItems();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            // Null-conditional calls let a subclass leave some commands unassigned, as the
            // indicators dialog does with ShowEventsCommand.
            AddCommand?.RaiseCanExecuteChanged();
            DeleteCommand?.RaiseCanExecuteChanged();
            PropertiesCommand?.RaiseCanExecuteChanged();
            ShowEventsCommand?.RaiseCanExecuteChanged();
        }

        protected virtual void RefreshItems()
        {
            // The source delegate is invoked again on every refresh, so the list reflects the
            // charts' current state.
            Items.Fill(_objectSource());
        }
    }
}
