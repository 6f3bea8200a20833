/*
 * Provides commands that print, preview or save a chart as a PNG, plus commands that open the
 * print and page setup dialogs, all of which delegate to the printing service. Each chart command
 * takes the chart view model as its parameter, renders it to an image and hands the image with the
 * chart title to the service. The image is disposed when that call returns. The print and
 * save-as-image commands are tagged with analytics types.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Controls.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.UI.Business.Printing;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public class PrintingViewModel
    {
        private readonly IPrintingService _printingService;
        private readonly IInteractionService _interactionService;
        
        public IDelegateCommand<IInstrumentChartViewModel> PrintCommand { get; private set; }
        public IDelegateCommand<IInstrumentChartViewModel> PreviewCommand { get; private set; }
        public IDelegateCommand<IInstrumentChartViewModel> SaveAsImageCommand { get; private set; }
        public IDelegateCommand PrintSetupCommand { get; private set; }
        public IDelegateCommand PageSetupCommand { get; private set; }

        public PrintingViewModel(IPrintingService printingService, IInteractionService interactionService, 
            ILocalizationRegistry localizationRegistry)
        {
            // All three dependencies are checked, but the localization registry is only validated,
            // never stored.
            if(printingService == null)
                throw new System.ArgumentNullException(nameof(printingService));
            if(interactionService == null)
                throw new System.ArgumentNullException(nameof(interactionService));
            if(localizationRegistry == null)
                throw new System.ArgumentNullException(nameof(localizationRegistry));

            _printingService = printingService;
            _interactionService = interactionService;

            PrintSetupCommand = new DelegateCommandEx( () => { _printingService.ShowPrintSetupDialog(); });
            PageSetupCommand = new DelegateCommandEx( () => { _printingService.ShowPageSetupDialog(); });
            PrintCommand = new DelegateCommandEx<IInstrumentChartViewModel>(OnPrint).WithAnalytics(typeof(PrintChartAnalytics));
            PreviewCommand = new DelegateCommandEx<IInstrumentChartViewModel>(OnPreview);
            SaveAsImageCommand = new DelegateCommandEx<IInstrumentChartViewModel>(OnSaveAsImage).WithAnalytics(typeof(SaveAsImageChartAnalytics));
        }

        private void OnSaveAsImage(IInstrumentChartViewModel model)
        {
            // The save callback uses the image, which is disposed as soon as ShowSavePngDialog
            // returns, so the file is written correctly only if the callback runs before that
            // return.
            using (var image = model.ToImage())
            {
                _interactionService.ShowSavePngDialog((fileName) =>
                {
                    // The chosen file name, the chart title and the rendered image are passed to
                    // the printing service together.
                    _printingService.PrintToFile(fileName, model.Title, image);
                });
            }
        }

        private void OnPrint(IInstrumentChartViewModel model)
        {
            // The image lives only for the PrintImage call, so the service must be finished with
            // it before returning.
            using (var image = model.ToImage())
            {
                _printingService.PrintImage(image, model.Title);   
            }
        }

        private void OnPreview(IInstrumentChartViewModel model)
        {
            // As with printing, the preview dialog must be done with the image before this call
            // returns and the image is disposed.
            using (var image = model.ToImage())
            {
                _printingService.ShowPrintPreviewDialog(image, model.Title);
            }
        }
    }
}
