/*
 * Backs the non-modal strategy back-test dialog, showing the results of each calculation from the
 * settings model and exporting them to an Excel workbook. When the settings model raises
 * Calculated, the handler either clears the results, equity curve and trade list or fills them
 * from the new BackTestResult. Submitting asks for a file name, builds a workbook through the
 * exporter and writes it as xlsx, with the dialog busy until the attempt ends. Closing the dialog
 * disposes the exporter.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;

using SolnoTix.TerminalModule.Views.Docking;

using Prism.Events;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public class BackTestViewModel : AdvancedAsyncDialogViewModel
    {
        /// <summary>
        /// Localization keys for the export outcome; the failure text is formatted with the error
        /// message as its argument.
        /// </summary>
        internal const string BacktestExportFailedKey = "BackTest_ExportFailed";
        internal const string BacktestExportSucceedKey = "BackTest_ExportSucceed";
        private readonly IInteractionService _interactionService;
        private readonly IBackTestDataExporter _backTestDataExporter;
        private readonly IxneDor.Logging.ILogger _logger;
        /// <summary>
        /// Path from the last save dialog; empty or whitespace means the user cancelled.
        /// </summary>
        private string _fileName;

        protected override string KeyTitle => "ExcelBackTest_Caption";

        public ISettingsModel Settings { get; }
        public SimulatedTradesViewModel SimulatedTrades { get; }
        public ResultsPresentationViewModel ResultsPresentation { get; }
        public IEquityCurveViewModel EquityCurve { get; }
        public override ViewType ViewType => TerminalDialogViews.StrategyBacktester;

        public BackTestViewModel(
            IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            ISettingsModel settingsModel,
            SimulatedTradesViewModel resultViewModel,
            ResultsPresentationViewModel resultsPresentation,
            IEquityCurveViewModel equityCurveViewModel,
            IBackTestDataExporter backTestDataExporter,
            IxneDor.Logging.ILogger logger)
            : base(localizationRegistry, eventAggregator)
        {
            IsModal = false;
            DialogHeight = UiHelper.DialogHeight;
            DialogMinHeight = Math.Max(400d, UiHelper.DialogMinHeight);
            DialogMinWidth = UiHelper.MiddleDialogWidth;
            DialogWidth = UiHelper.MiddleDialogWidth;

            _interactionService = interactionService;
            _backTestDataExporter = backTestDataExporter;
            _logger = logger;

            Settings = AddModel(settingsModel);
            // Subscribing here lets results reach the views as soon as the settings model finishes
            // a calculation.
            Settings.Calculated += Settings_Calculated;
            ResultsPresentation = AddModel(resultsPresentation);
            SimulatedTrades = AddModel(resultViewModel);
            EquityCurve = equityCurveViewModel;
        }

        protected override async Task OnSubmitCommand()
        {
            // Busy is raised before the save dialog and cleared on every exit: directly on cancel,
            // otherwise in the finally block.
            IsBusy = true;
            _fileName = _interactionService.ShowSaveDialog(
                "xlsx",
                "Excel Workbook (*.xlsx)|*.xlsx",
                "Report.xlsx");

            if (string.IsNullOrWhiteSpace(_fileName))
            {
                IsBusy = false;
                return;
            }

            try
            {
                // The workbook is built before the file is created, and File.Create replaces any
                // existing file of that name.
                var workbook = await _backTestDataExporter.Export(this);
                using (var stream = File.Create(_fileName))
                {
                    new XlsxFormatProvider().Export(workbook, stream);
                }

                _interactionService.ShowInfoBox(BacktestExportSucceedKey);
            }
            catch (Exception e)
            {
                // Only an IOException's message reaches the user, logged as a warning; other
                // failures are logged as errors and shown with an empty detail.
                var message = string.Empty;

                // We can catch IOException here because user can open the file after button is pressed
                if (e is IOException)
                {
                    message = e.Message;
                    _logger.Warning(e);
                }
                else
                {
                    _logger.Error(e);
                }

                _interactionService.ShowErrorBox(GetString(BacktestExportFailedKey, message));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void Settings_Calculated(object sender, DataEventArgs<BackTestResult> args)
        {
            // The empty result clears every view and zeroes both cash totals instead of
            // initialising them.
            if (args == BackTestResultEventArgs.EmptyResult)
            {
                SimulatedTrades.Items.Clear();
                EquityCurve.Series.Clear();
                ResultsPresentation.Items.Clear();
                ResultsPresentation.StartingCash = decimal.Zero;
                ResultsPresentation.EndingCash = decimal.Zero;
            }
            else
            {
                var result = args.Data;

                // The equity curve and trade list are both initialised from the same trade array.
                ResultsPresentation.Initialize(
                    result.StartingCash,
                    result.EndingCash,
                    result.Metrics);
                EquityCurve.Initialize(result.Trades);
                SimulatedTrades.Initialize(result.Trades);
            }
        }

        public override void OnClose()
        {
            // Closing ends this dialog's use of the exporter, so it is disposed before the base
            // class finishes closing.
            _backTestDataExporter.Dispose();
            base.OnClose();
        }

    }
}
