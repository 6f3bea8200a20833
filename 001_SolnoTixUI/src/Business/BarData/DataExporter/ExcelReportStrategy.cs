/*
 * Writes a back-test report into an in-memory Excel workbook and lets the user save it.
 * PrepareReport must run first to create the package and worksheet. BuildHeader then writes row 1
 * and the trade-size cells, and each BuildRow call fills the next row with values followed by five
 * R1C1 formulas that classify trades and compute ticks and PNL. SaveReport wraps the filled range
 * in a table with a totals row and, if that succeeds, asks the dispatcher to show a save dialog
 * whose callback writes and opens the file. The fields _rowNumber and _columnsNumber carry the
 * table bounds between these calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.Controls.Services;
using GALVENO.UI.Interfaces;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public class ExcelReportStrategy : ReportStrategy
    {
        #region Private Fields

        private readonly ILocalizationRegistry _localizationRegistry;
        /// <summary>
        /// Trade size written into the yellow cell beside the headers; the PNL formula multiplies
        /// by that cell.
        /// </summary>
        private readonly decimal _amount;
        /// <summary>
        /// Chooses which of the two ticks formulas goes into every row; it is read when the formula
        /// list is first built.
        /// </summary>
        private readonly bool _notAlwaysInTheMarket;
        private ExcelPackage _package;
        private ExcelWorksheet _worksheet;
        /// <summary>
        /// Last row written so far; starting at 1 puts the first data row in row 2 under the
        /// headers, and SaveReport uses it as the table's bottom edge.
        /// </summary>
        private int _rowNumber = 1;
        /// <summary>
        /// Header count including the five added headers, set in BuildHeader; it is the table's
        /// right edge and the PNL column.
        /// </summary>
        private int _columnsNumber;
        private const string ExcelBackTest = "Excel Back Test";
        private const string ExcelBackTestError = "Error occured while preparing Excel Back Test report";
        /// <summary>
        /// Built on the first BuildRow call and reused for every later row, so the column count of
        /// that first row is fixed inside the price formula.
        /// </summary>
        private List<string> _excelFormulas;
        /// <summary>
        /// Relative to the ticks column, RC[-3] is Activity, RC[-2] Trade Type, RC[-1] price,
        /// RC[-6] the second trigger column and RC[-4] the fourth. Two consecutive Open Sell rows
        /// give Ignored; otherwise a trade row whose price differs from a nonzero previous price
        /// gets the price rise when the second trigger is 1, the fall when the fourth is 1, else No
        /// Close.
        /// </summary>
        private const string NotAlwaysInTheMarket = "IF(AND(RC[-3]=\"Trade Action\",R[-1]C[-2]=\"Open Sell\",RC[-2]=\"Open Sell\"),\"Ignored\",(IF(AND(R[-1]C[-1]<>0, RC[-3]=\"Trade Action\", RC[-1]<> R[-1]C[-1]),IF(RC[-6]=1,RC[-1]-R[-1]C[-1],IF(RC[-4]=1,R[-1]C[-1]-RC[-1],\"No Close\")),(\"No Close\"))))";
        /// <summary>
        /// Same shape as the formula above, but the rise is taken when the third trigger column
        /// (RC[-5]) is 1 and the fall when the first (RC[-7]) is 1.
        /// </summary>
        private const string AlwaysInTheMarket = "IF(AND(RC[-3]=\"Trade Action\",R[-1]C[-2]=\"Open Sell\",RC[-2]=\"Open Sell\"),\"Ignored\",(IF(AND(R[-1]C[-1]<>0, RC[-3]=\"Trade Action\", RC[-1]<> R[-1]C[-1]),IF(RC[-5]=1,RC[-1]-R[-1]C[-1],IF(RC[-7]=1,R[-1]C[-1]-RC[-1],\"No Close\")),(\"No Close\"))))";

        #endregion

        #region Constructors and Destructor

        public ExcelReportStrategy(IInteractionService interactionService, ILocalizationRegistry localizationRegistry, decimal amount, ILogger logger, IDispatcher dispatcher, bool notAlwaysInTheMarket)
            : base(interactionService, logger, dispatcher)
        {
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            _localizationRegistry = localizationRegistry;
            _amount = amount;
            _notAlwaysInTheMarket = notAlwaysInTheMarket;
        }

        #endregion

        public override void BuildHeader(IEnumerable<string> headers)
        {
            int colNum = 0;
            var headersCollection = headers.ToList();
            // Appends the five formula column titles so they line up with the five formulas
            // BuildRow writes after the trigger values.
            AddExcelHeaders(ref headersCollection);

            foreach (string header in headersCollection)
            {
                _worksheet.Cells[1, ++colNum].Value = header;
            }

            _columnsNumber = colNum;
            // The trade-size block starts one empty column after the last header: with 15 headers
            // the label goes to column 17, the amount to 18 and the currency label to 19.
            BuildTradeSizeTable(colNum);
        }

        public override void BuildRow(ReportDataRow row)
        {
            int colNum = 0;
            ++_rowNumber;

            // The same DateTime is written twice, once formatted as the date and once as the time.
            _worksheet.Cells[_rowNumber, ++colNum].Value = row.Date;
            _worksheet.Cells[_rowNumber, colNum].Style.Numberformat.Format = "DD.MM.yyyy";
            _worksheet.Cells[_rowNumber, ++colNum].Value = row.Date;
            _worksheet.Cells[_rowNumber, colNum].Style.Numberformat.Format = "H:mm";

            row.BarValues.ForEach(value =>
            {
                _worksheet.Cells[_rowNumber, ++colNum].Value = value;
            });

            row.OutputValues.ForEach(value =>
            {
                _worksheet.Cells[_rowNumber, ++colNum].Value = value;
            });

            row.TriggerValues.ForEach(value =>
            {
                // Triggers are stored as 1 or 0, which is what the formulas compare against.
                _worksheet.Cells[_rowNumber, ++colNum].Value = Convert.ToInt32(value);
            });

            // colNum is now the number of value columns in this row, and the price formula uses it
            // to reach back to column 3.
            ExcelFormulas(colNum).ForEach(o =>
            {
                _worksheet.Cells[_rowNumber, ++colNum].FormulaR1C1 = o;
            });
        }

        #region Public methods...
        /// <summary>
        /// Must run before BuildHeader and BuildRow, which write into _worksheet.
        /// </summary>
        public override void PrepareReport()
        {
            _package = new ExcelPackage();
            _worksheet = _package.Workbook.Worksheets.Add(ExcelBackTest);
        }

        public override void SaveReport()
        {
            try
            {
                // If building the table throws, the user gets an error box through the dispatcher,
                // a warning is logged and no save dialog is shown.
                BuildExcelTable();
            }
            catch (Exception ex)
            {
                Dispatcher.BeginInvoke(() => InteractionService.ShowErrorBox(ExcelBackTestError));
                Logger.Warning("{0}: {1}", ExcelBackTestError, ex);
                return;
            }

            // The package is only written when the user picks a path in this dialog.
            Dispatcher.BeginInvoke(() => InteractionService.ShowSaveDialog(OnFileSelected, "xlsx", "Excel 2007, 2010 files (*.xlsx)|*.xlsx"));
        }
        #endregion

        #region Private methods...
        private void OnFileSelected(string filePath)
        {
            try
            {
                var fi = new FileInfo(filePath);
                // Saves to the chosen path, then opens the file with the shell's associated
                // program; any failure is shown in an error box.
                _package.File = fi;
                _package.Save();
                _package.Dispose();
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                InteractionService.ShowErrorBox(ex.Message);
            }
        }

        private static void AddExcelHeaders(ref List<string> headers)
        {
            headers.Add("Activity");
            headers.Add("Trade Type");
            headers.Add("Trade Action Price");
            headers.Add("Ticks Made/Lost");
            headers.Add("PNL");
        }

        /// <summary>
        /// Writes the localized quantity and currency labels around the amount in row 1 and draws
        /// thin borders on the four cells starting at colNum + 2.
        /// </summary>
        private void BuildTradeSizeTable(int colNum)
        {
            _worksheet.Cells[1, colNum + 2].Value = _localizationRegistry.CurrentProvider.GetString("InstrumentView_Quantity");
            _worksheet.Cells[1, colNum + 3].Value = _amount;
            _worksheet.Cells[1, colNum + 3].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _worksheet.Cells[1, colNum + 3].Style.Fill.BackgroundColor.SetColor(Color.Yellow);
            _worksheet.Cells[1, colNum + 4].Value = _localizationRegistry.CurrentProvider.GetString("ClosedOrders_CurrencyColumn");
            _worksheet.Cells[1, colNum + 2, 1, colNum + 5].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _worksheet.Cells[1, colNum + 2, 1, colNum + 5].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _worksheet.Cells[1, colNum + 2, 1, colNum + 5].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            _worksheet.Cells[1, colNum + 2, 1, colNum + 5].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
        }

        /// <summary>
        /// The five formulas fill columns colCount+1 to colCount+5. Activity marks a row where any
        /// of the four trigger columns is 1. Trade Type names the first such trigger in order Open
        /// Buy, Close Buy, Open Sell, Close Sell. Trade Action Price on a trade row takes column 3
        /// of the next row, or column 6 of this row when that is empty, and otherwise repeats the
        /// previous row's price (0 right under the header). With colCount 10 it sits in column 13,
        /// so C[-10] is column 3 and C[-7] is column 6.
        /// </summary>
        private List<string> ExcelFormulas(int colCount)
        {
            // PNL multiplies ticks by R1C[3], row 1 three columns right of PNL, which is the
            // amount cell only when the header count equals colCount + 5, e.g. PNL in column 15
            // and amount in 18.
            return _excelFormulas ?? (_excelFormulas = new List<string>()
            {
                "IF(OR(RC[-4]=1,RC[-3]=1,RC[-2]=1,RC[-1]=1),\"Trade Action\",\"No Trade\")",
                "IF(AND(RC[-1]=\"Trade Action\",RC[-5]=1),\"Open Buy\",IF(AND(RC[-1]=\"Trade Action\",RC[-4]=1),\"Close Buy\",IF(AND(RC[-1]=\"Trade Action\",RC[-3]=1),\"Open Sell\",IF(AND(RC[-1]=\"Trade Action\",RC[-2]=1),\"Close Sell\",\"No Trade\"))))",
                "IF(RC[-2]=\"Trade Action\",IF(R[+1]C[" + -colCount + "]<>\"\",R[+1]C[" + -colCount + "],RC[" + (3 - colCount) + "]),IF(R[-1]C=\"Trade Action Price\",0,R[-1]C))",
                _notAlwaysInTheMarket ? NotAlwaysInTheMarket : AlwaysInTheMarket,
                "IF(AND(RC[-1]<>\"No Close\",RC[-1]<>\"Ignored\"),RC[-1]*R1C[3],\"No PNL\")"
            });
        }

        /// <summary>
        /// Covers rows 1 to _rowNumber and columns 1 to _columnsNumber, so the header count must
        /// match the width of the written rows.
        /// </summary>
        private void BuildExcelTable()
        {
            ExcelRange range = _worksheet.Cells[1, 1, _rowNumber, _columnsNumber];
            ExcelTable excelTable = _worksheet.Tables.Add(range, "ExcelBackTestTable");
            excelTable.ShowTotal = true;
            excelTable.TableStyle = TableStyles.Medium4;
            // Columns is zero-based, so index _columnsNumber - 1 is the last column, PNL, which is
            // summed in the totals row.
            excelTable.Columns[_columnsNumber - 1].TotalsRowFunction = RowFunctions.Sum;
        }
        #endregion
    }
}
