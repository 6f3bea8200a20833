/*
 * Extends the algorithm properties dialog with a trade amount and a list of alerts for a
 * trading-system adapter. Callers use the public Initialize, which runs the base setup, stores the
 * submit callback and adapter, wraps each adapter alert in a view model and selects the first.
 * After validation succeeds, the base submit passes the parameters and line templates to the
 * override here. That override adds the alert view models and the adapter and calls the stored
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class TradingSystemPropertiesViewModel : AlgorithmPropertiesViewModel
    {
        private Action<IDictionary<string, object>,
            NamedLineTemplate[], ValuedLineTemplate[],
            IAlert[], ITradingSystemAdapter> _onSubmit;

        private ITradingSystemAdapter _adapter;

        private static readonly string SelectedAlertPropertyName = PropertyName.For((TradingSystemPropertiesViewModel p) => p.SelectedAlert);

        private AlertViewModel _selectedAlert;

        public decimal Amout
        {
            // Reads and writes the adapter directly, so an edit reaches the adapter at once rather
            // than on submit.
            get { return _adapter.Amount; }
            set { _adapter.Amount = value; }
        }

        public bool HasTradingParams { get; set; }

        public decimal MinAmout { get; set; }

        public AlertViewModel[] Alerts { get; private set; }

        public AlertViewModel SelectedAlert
        {
            get { return _selectedAlert; } 
            set
            {
                Set(ref _selectedAlert, value, SelectedAlertPropertyName);
            }
        }

        public override string Title
        {
            get { return GetString("TradingSystem_Properties_Title", _adapter.Name); }
        }

        public TradingSystemPropertiesViewModel(IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(interactionService, localizationRegistry, eventAggregator)
        {

        }

        public void Initialize(ITradingSystemAdapter adapter,
            Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IAlert[], ITradingSystemAdapter> onSubmit,
            NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
        {
            // Title here reads _adapter, which is assigned only after this base call, hence the
            // second Title notification at the end.
            Initialize(adapter, namedLines, valuedLines);

            _onSubmit = onSubmit;
            _adapter = adapter;

            Alerts = adapter.Alerts.Select(e => new AlertViewModel(e)).ToArray();
            if (Alerts.IsNotEmpty())
                SelectedAlert = Alerts[0];

            OnPropertyChanged(TitlePropertyName);
        }

        protected override void OnSubmit(IDictionary<string, object> parameters,
            NamedLineTemplate[] outputs, ValuedLineTemplate[] leveLines)
        {
            // The alert view models themselves are passed as the IAlert array, so edits made in
            // the dialog reach the callback. With no callback, submit does nothing further.
            if (_onSubmit != null)
                _onSubmit(parameters, outputs, leveLines, Alerts, _adapter);
        }

        protected override IAlgorithmAdapter GetAdapter()
        {
            return _adapter;
        }
    }
}
