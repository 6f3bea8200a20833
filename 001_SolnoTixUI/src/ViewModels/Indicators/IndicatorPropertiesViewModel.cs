/*
 * Adapts the algorithm properties dialog base to indicators. Initialize stores the indicator
 * adapter and a submit callback, then passes the adapter and the line templates to the base
 * Initialize. When the base calls OnSubmit, the edited parameters and line templates go to the
 * stored callback along with that same adapter, and GetAdapter hands the adapter back to the base.
 * Until Initialize(adapter, onSubmit, ...) has run, GetAdapter returns null and submits do
 * nothing.
 */
namespace SolnoTix.UI.ViewModels.Indicators
{
    using System;
    using System.Collections.Generic;
    using GALVENO.Services.Localization;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Charts.Templates.Implementation;
    using Microsoft.Practices.Prism.Events;

    public class IndicatorPropertiesViewModel : AlgorithmPropertiesViewModel
    {

        private Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IIndicatorAdapter> _onSubmit;
        private IIndicatorAdapter _indicatorAdapter;

        public IndicatorPropertiesViewModel(IInteractionService interactionService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(interactionService, localizationRegistry, eventAggregator)
        {
        }

        public void Initialize(IIndicatorAdapter adapter, Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IIndicatorAdapter> onSubmit, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
        {
            // Both fields are assigned before the base Initialize call, so GetAdapter already
            // returns this adapter if that call asks for it.
            _onSubmit = onSubmit;
            _indicatorAdapter = adapter;
            Initialize(adapter, namedLines, valuedLines);
        }

        protected override void OnSubmit(IDictionary<string, object> parameters, NamedLineTemplate[] outputs,
            ValuedLineTemplate[] leveLines)
        {
            // With no callback supplied, a submit is dropped without any effect.
            if (_onSubmit != null)
            {
                _onSubmit(parameters, outputs, leveLines, _indicatorAdapter);
            }
        }

        protected override IAlgorithmAdapter GetAdapter()
        {
            return _indicatorAdapter;
        }
    }
}
