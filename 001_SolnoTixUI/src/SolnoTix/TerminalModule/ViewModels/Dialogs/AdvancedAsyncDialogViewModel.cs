/*
 * Specialises the dialog base for a submit command that runs as a task. The command first runs a
 * shared pre-step, then the derived class's OnSubmitCommand, and it is enabled according to
 * CanSubmitCommand, which allows submission by default.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using System.Threading.Tasks;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using Prism.Events;
    using SolnoTix.TerminalModule.Business.Events;
    using IxneDor.Monads;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Events;

    public abstract class AdvancedAsyncDialogViewModel : AdvancedDialogViewModelBase<AsyncCommand>
    {
        /// <summary>
        /// Passes null for both the localization registry and the event aggregator.
        /// </summary>
        protected AdvancedAsyncDialogViewModel() : this(null, null)
        {
        }

        protected AdvancedAsyncDialogViewModel(ILocalizationRegistry localizationRegistry) : this(localizationRegistry, null)
        {
        }

        protected AdvancedAsyncDialogViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            SubmitCommand = new AsyncCommand(OnSubmit, CanSubmitCommand);
        }

        /// <summary>
        /// Clears the previous error first, then publishes AsyncFormSubmittedEvent with null
        /// arguments and passes GetOnSubmitAnalytics' result to an analytics publish. Only after
        /// that does it hand the derived class's task back to the AsyncCommand.
        /// </summary>
        private Task OnSubmit()
        {
            ErrorText = string.Empty;
            EventAggregator.GetEvent<AsyncFormSubmittedEvent>().Publish(null);
            GetOnSubmitAnalytics().Do(e => EventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(e));

            return OnSubmitCommand();
        }

        protected abstract Task OnSubmitCommand();

        protected virtual bool CanSubmitCommand()
        {
            return true;
        }

        protected virtual IAnalytics GetOnSubmitAnalytics() => null;
    }
}
