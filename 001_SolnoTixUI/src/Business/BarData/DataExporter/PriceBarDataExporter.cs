/*
 * Entry points for exporting a range of report rows either as a text file or as an Excel back
 * test. Both export methods return silently when startIndex is greater than endIndex, get a
 * strategy from the strategy builder and pass it with the source and range to the report builder.
 * The Excel path first checks that a type is found for the Excel program ID and that all four
 * trade triggers exist, showing an info message and stopping otherwise.
 */
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public class PriceBarDataExporter : LocalizableObject, IPriceDataExporter
    {
        internal const string OpenBuyTriggerName = "OpenBuy";
        internal const string OpenSellTriggerName = "OpenSell";
        internal const string CloseSellTriggerName = "CloseSell";
        internal const string CloseBuyTriggerName = "CloseBuy";
        internal const string ExcelApplicationId = "Excel.Application";
        internal const string ExcelRequiredKey = "ExcelBackTest_ExcelRequired";
        internal const string BackTestUnavailableKey = "ExcelBackTest_UnableToBackTest";
        private readonly IReportBuilder _reportBuilder;
        private readonly IInteractionService _interactionService;
        private readonly IReportStrategyBuilder _strategyBuilder;
        private readonly IReflectionService _reflectionService;

        public PriceBarDataExporter(ILocalizationRegistry localizationRegistry, IInteractionService interactionService, IReportBuilder reportBuilder, IReportStrategyBuilder strategyBuilder, IReflectionService reflectionService)
            : base(localizationRegistry)
        {
            _interactionService = interactionService;
            _reportBuilder = reportBuilder;
            _strategyBuilder = strategyBuilder;
            _reflectionService = reflectionService;
        }

        public void ExportData(IReportDataSource source, int startIndex, int endIndex)
        {
            if(startIndex > endIndex)
            {
                return;
            }

            // The text path has no Excel or trigger checks.
            var reportStrategy =  _strategyBuilder.CreateTextReportStrategy(true);
            _reportBuilder.BuildReport(source, reportStrategy, startIndex, endIndex);
        }

        public void ExportToExcel(IReportDataSource source, int startIndex, int endIndex)
        {
            if (startIndex > endIndex)
            {
                return;
            }

            if(!CanExportExcel(source))
            {
                return;
            }

            // Amount of the first trading-system adapter; with none it is 0.
            decimal amount = source.Adapters.OfType<ITradingSystemAdapter>().Select(adapter => adapter.Amount).FirstOrDefault();

            var reportStrategy = _strategyBuilder.CreateExcelReportStrategy(amount, IsNotAlwaysInTheMarket(source));
            _reportBuilder.BuildReport(source, reportStrategy, startIndex, endIndex);
        }

        private bool CanExportExcel(IReportDataSource source)
        {
            if (_reflectionService.GetTypeFromProgramId(ExcelApplicationId) == null)
            {
                _interactionService.ShowInfoBox(ExcelRequiredKey);
                return false;
            }

            // Each trigger name may come from a different trading-system adapter; all four only
            // need to be found somewhere.
            if (!HasTriggers(source, OpenBuyTriggerName, OpenSellTriggerName, CloseBuyTriggerName, CloseSellTriggerName))
            {
                _interactionService.ShowInfoBox(BackTestUnavailableKey);
                return false;
            }

            return true;
        }

        private static bool IsNotAlwaysInTheMarket(IReportDataSource source)
        {
            // Checks every adapter, not only trading-system ones; one match switches the whole
            // report to the not-always-in-the-market ticks formula.
            return source.Adapters.Any(e => e.Algorithm is INotAlwaysInTheMarket);
        }

        private static bool HasTriggers(IReportDataSource source, params string[] triggerNames)
        {
            return triggerNames.All(triggerName => source.Adapters
                .OfType<ITradingSystemAdapter>()
                .Any(adapter => adapter.Triggers
                    .Any(trigger => trigger.PropertyName == triggerName)));
        }
    }
}
