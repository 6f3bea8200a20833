/*
 * Base for chart view models that manage algorithms of one adapter type. It listens to the
 * runner's initialization and calculation failure events and turns each failure into a localized
 * message. That message is sent as a trade error notification and shown in an error box. On a
 * calculation failure the derived class removes the failing adapter first. Subclasses report their
 * own changes through OnAlgorithmChanged, and OnClose detaches both handlers when a runner was
 * given.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public abstract class AlgorithmViewModelBase<TAdapter> : ViewModelBase
        where TAdapter : class, IAlgorithmAdapter
    {
        private readonly IAlgorithmRunner<TAdapter> _algorithmRunner;
        private readonly IInstrumentChartViewModel _parentModel;

        public event EventHandler<AlgorithmEventArgs> AlgorithmChanged;
        /// <summary>
        /// Called on a calculation failure before any message is built; the derived class decides
        /// how the adapter leaves its own state.
        /// </summary>
        protected abstract void RemoveAlgorithm(TAdapter adapter);
        protected IInteractionService InteractionService { get; }

        /// <summary>
        /// This constructor leaves the runner, parent model and interaction service unset, so no
        /// failure handlers are attached, and OnClose has none to detach.
        /// </summary>
        protected AlgorithmViewModelBase(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, null)
        {}

        protected AlgorithmViewModelBase(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
            IInteractionService interactionService, IAlgorithmRunner<TAdapter> algorithmRunner,
            IInstrumentChartViewModel parentModel)
            : base(localizationRegistry, eventAggregator)
        {
            _algorithmRunner = algorithmRunner;
            // The runner is used without a null check, so this constructor needs a non-null
            // runner; it then holds a reference to this model until OnClose unsubscribes.
            _algorithmRunner.CalculationFailed += OnCalculationFailed;
            _algorithmRunner.InitializationFailed += OnInitializationFailed;

            _parentModel = parentModel;
            
            InteractionService = interactionService;
        }
        
        private void OnInitializationFailed(object sender, AlgorithmFailedEventArgs<string> arg)
        {
            // The localized format receives the failing argument as {0} and the parent chart title
            // as {1}; a placeholder beyond {1} would throw FormatException.
            var message = string.Format(GetString("AlgorithmInitializationError"),
                arg.Argument, _parentModel.Title);
            SendNotification(message, arg.Exception);
            InteractionService.ShowErrorBox(message);
        }

        private void OnCalculationFailed(object sender, AlgorithmFailedEventArgs<TAdapter> arg)
        {
            // Removal runs before notifying, so the subclass drops the failed algorithm before the
            // error box appears.
            RemoveAlgorithm(arg.Argument);
            
            var message = string.Format(GetString("AlgorithmCalculationError"),
                arg.Argument.Name, _parentModel.Title);
            SendNotification(message, arg.Exception);
            InteractionService.ShowErrorBox(message);
        }

        private void SendNotification(string errorText, Exception exception)
        {
            var error = new ErrorDTO()
            {
                Exception = exception,
                ErrorMessage = errorText + " (" + exception.Message + ")"
            };
            EventAggregator.SendTradeErrorNotification(error);
        }
        
        protected void OnAlgorithmChanged(IAlgorithmAdapter adapter, EntityAction action)
        {
            // Nothing is raised when there are no subscribers; a null adapter throws from the
            // AlgorithmEventArgs constructor.
            AlgorithmChanged?.Invoke(this, new AlgorithmEventArgs(adapter, action));
        }

        public override void OnClose()
        {
            // The runner is null only when the model was built through the localization-only
            // constructor, which never subscribed.
            if (_algorithmRunner != null)
            {
                _algorithmRunner.CalculationFailed -= OnCalculationFailed;
                _algorithmRunner.InitializationFailed -= OnInitializationFailed;
            }
            base.OnClose();
        }
    }
}
