using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Performance;
using SolnoTix.TerminalModule.Business.Notifications;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Asynchronous dialog whose opening time is measured: from initialization to load, under the
    /// dialog's view type.
    /// </summary>
    public abstract class PerformanceAsyncDialogViewModel : AsyncDialogViewModel
    {
        protected PerformanceAsyncDialogViewModel(ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IPerformanceService performanceService)
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            With(new PerformanceDialogViewModelAspect(Logger, performanceService));
        }
    }
}
