/*
 * Abstract base for algorithm-related view models that raises AlgorithmChanged with the affected
 * adapter and the kind of entity action, for subscribers to react to.
 */
using System;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public abstract class AlgorithmViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Passes null as the event aggregator to the base, for view models that publish no
        /// aggregated events.
        /// </summary>
        protected AlgorithmViewModelBase(ILocalizationRegistry localizationRegistry) : base(localizationRegistry, null)
        {
        }
        protected AlgorithmViewModelBase(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
        }

        public event EventHandler<AlgorithmEventArgs> AlgorithmChanged;

        /// <summary>
        /// Wraps the adapter and action into AlgorithmEventArgs and raises AlgorithmChanged with
        /// this view model as sender.
        /// </summary>
        protected void OnAlgorithmChanged(IAlgorithmAdapter adapter, EntityAction action)
        {
            AlgorithmChanged.Execute(this, new AlgorithmEventArgs(adapter, action));
        }
    }
}
