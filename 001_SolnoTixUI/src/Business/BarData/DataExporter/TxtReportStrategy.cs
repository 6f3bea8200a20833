/*
 * Collects a report in memory as a CSV file object and writes it where the user chooses.
 * PrepareReport creates the object that BuildHeader and BuildRow fill, and SaveReport opens a save
 * dialog through the dispatcher whose callback writes the CSV. Only I/O errors are caught there;
 * they are logged and shown as a warning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using IxneDor.CSV;
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.Controls.Services;
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public class TxtReportStrategy : ReportStrategy
    {
        private CsvFile _file;
        public TxtReportStrategy(IInteractionService interactionService, ILogger logger, IDispatcher dispatcher)
            : base(interactionService, logger, dispatcher)
        {
        }

        public override void BuildHeader(IEnumerable<string> headers)
        {
            _file.Headers.AddRange(headers);
        }

        /// <summary>
        /// Each row becomes one record with date, time, bar, output and trigger fields in that
        /// order.
        /// </summary>
        public override void BuildRow(ReportDataRow row)
        {
            var record = new CsvRecord();
            record.Fields.AddRange(ConvertRow(row));
            _file.Records.Add(record);
        }

        public override void PrepareReport()
        {
            _file = new CsvFile();
        }

        public override void SaveReport()
        {
            Dispatcher.BeginInvoke(() => InteractionService.ShowSaveTextDialog(fileName =>
            {
                try
                {
                    using (var writer = new CsvWriter())
                    {
                        writer.WriteCsv(_file, fileName);
                    }
                }
                catch (IOException ex)
                {
                    Logger.Info("Error write file {0} \n {1} ", fileName, ex);
                    InteractionService.ShowMessageBox(ex.Message, MessageBoxImage.Warning, MessageBoxButton.OK);
                }
            }));
        }

        /// <summary>
        /// Numbers use the invariant culture, so the decimal separator is always a dot, while date
        /// and time follow the current culture; triggers become 1 or 0.
        /// </summary>
        private static IEnumerable<string> ConvertRow(ReportDataRow row)
        {
            List<string> cells = new List<string>
            {
                row.Date.ToShortDateString(),
                row.Date.ToShortTimeString()
            };
            cells.AddRange(row.BarValues.Select(value => value.ToString(CultureInfo.InvariantCulture)));
            cells.AddRange(row.OutputValues.Select(value => value.ToString(CultureInfo.InvariantCulture)));
            cells.AddRange(row.TriggerValues.Select(value => Convert.ToInt32(value).ToString()));

            return cells;
        }
    }
}
