/*
 * Lets report output vary by format: strategies accept headers and rows and can prepare and save,
 * and a builder makes text or Excel ones.
 */
using System.Collections.Generic;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public interface IReportStrategy
    {
        bool AddTriggerPrefix { get; }

        void BuildHeader(IEnumerable<string> headers);

        void BuildRow(ReportDataRow row);

        void PrepareReport();

        void SaveReport();
    }

    public interface IReportStrategyBuilder
    {
        IReportStrategy CreateTextReportStrategy(bool addTriggerPrefix);

        /// <summary>
        /// Excel strategies take a decimal amount and a flag, not the prefix flag.
        /// </summary>
        IReportStrategy CreateExcelReportStrategy(decimal amount, bool isNotAlwaysInTheMarket);
    }
}
