/*
 * Measures how long a dialog takes to open, per view type. The Dialogs counter starts when the
 * dialog view model is initialized and stops when it loads. Closing the dialog aborts the counter.
 */
using IxneDor.Logging;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance
{
    public class PerformanceDialogViewModelAspect : DialogViewModelAsspect
    {
        private readonly IPerformanceService _performanceService;

        public PerformanceDialogViewModelAspect(ILogger logger, IPerformanceService performanceService) : base(logger)
        {
            _performanceService = performanceService;
        }

        protected override void OnInitialize(IDialogViewModel model)
        {
            // Start runs before base initialization, so that initialization falls inside the
            // measured time.
            _performanceService.Start(PerformanceCounterType.Dialogs, model.ViewType);
            base.OnInitialize(model);
        }

        protected override void OnLoad(IDialogViewModel model)
        {
            // The Stop here records the elapsed time. A later Abort on close only stops the
            // stopwatch again and adds no hit.
            _performanceService.Stop(PerformanceCounterType.Dialogs, model.ViewType);
            base.OnLoad(model);
        }

        protected override void OnClose(IDialogViewModel model)
        {
            _performanceService.Abort(PerformanceCounterType.Dialogs, model.ViewType);
            base.OnClose(model);

        }
    }
}
