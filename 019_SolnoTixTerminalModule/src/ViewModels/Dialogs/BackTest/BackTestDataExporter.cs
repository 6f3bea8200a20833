/*
 * Builds an Excel-style workbook from a back-test view model, with three sheets added in this
 * order: result metrics, an equity-curve image, and the simulated trades. Export queues all the
 * work as one task on the private single-thread `_taskScheduler` and does not use the thread pool.
 * The work has to run there because BuildEquityCurve creates and renders a WPF chart control
 * off-screen. Cell writing goes through the FillCell overloads. Strings get the text format and
 * the `@` pattern, decimals are written as doubles, and metric cells also get a colour from
 * ColorsMap and may get the percentage format.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IxneDor.Interfaces.Localization;
using IxneDor.Tasks;
using SolnoTix.TerminalModule.Views.Dialogs.BackTest;
using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System.ComponentModel;
using System.Threading.Tasks;
using System.IO;
using System.Threading;
using System.Globalization;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
	public class BackTestDataExporter : IBackTestDataExporter, IDisposable
	{
		private readonly ILocalizationRegistry _localizationRegistry;

		/// <summary>
		/// Indexed directly by FillCell for metrics, so a TextColor outside the three keys added in
		/// the static constructor throws KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<TextColor, ThemableColor> ColorsMap = new Dictionary<TextColor, ThemableColor>();

		/// <summary>
		/// Read once when the type initializes, so later work-area changes are not picked up. For
		/// example, a 1920-pixel-wide work area gives a 1344-pixel curve.
		/// </summary>
		private static readonly double CurveWidth = SystemParameters.WorkArea.Width * 0.7;

		private static readonly double CurveHeight = SystemParameters.WorkArea.Height * 0.7;

		/// <summary>
		/// Applies to fractions, so a stored 0.1234 displays as 12.34%.
		/// </summary>
		private static readonly CellValueFormat PercentageFormat = new CellValueFormat("0.00%");

		/// <summary>
		/// The `@` pattern marks cells as text, so strings such as dates or numbers-as-text stay as
		/// written instead of being reinterpreted by the spreadsheet.
		/// </summary>
		private static readonly CellValueFormat DefaultFormat = new CellValueFormat("@");

		private readonly StaTaskScheduler _taskScheduler = new StaTaskScheduler(1);

		static BackTestDataExporter()
		{
			ColorsMap.Add(TextColor.Green, new ThemableColor(Colors.Green));
			ColorsMap.Add(TextColor.Red, new ThemableColor(Colors.Red));
			ColorsMap.Add(TextColor.Normal, new ThemableColor(Colors.Black));
		}

		public BackTestDataExporter(ILocalizationRegistry localizationRegistry)
		{
			_localizationRegistry = localizationRegistry;
		}

		/// <summary>
		/// The returned task finishes once all three sheets are filled. Because the scheduler has
		/// one thread, concurrent calls run one after another.
		/// </summary>
		public Task<Workbook> Export(BackTestViewModel model)
		{
			return Task.Factory.StartNew(() =>
				{
					var workbook = new Workbook();

					BuildPresentationResults(model.ResultsPresentation, workbook.Worksheets.Add());
					BuildEquityCurve(model.EquityCurve, workbook.Worksheets.Add());
					BuildSimulatedTrades(model.SimulatedTrades.Items, workbook.Worksheets.Add());

					return workbook;
				},
				CancellationToken.None,
				TaskCreationOptions.None,
				_taskScheduler);
		}

		private void BuildEquityCurve(INotifyPropertyChanged curveViewModel, Worksheet worksheet)
		{
			worksheet.Name = GetString("BackTest_EquityCurve");

			FrameworkElement chart = CreateChartControl(curveViewModel);

			// Anchors the image at cell B2 with a 35 by 10 offset.
			FloatingImage floatingImage = new FloatingImage(worksheet, new CellIndex(1, 1), 35, 10);
			using (var stream = new MemoryStream())
			{ 
				chart.ExportToImage(stream, new PngBitmapEncoder());
				// ExportToImage leaves the stream positioned at its end, so it is rewound before
				// the image source reads it.
				stream.Position = 0;
				floatingImage.ImageSource = new Telerik.Windows.Documents.Media.ImageSource(stream, "png");
			}
			worksheet.Shapes.Add(floatingImage);
			// Detaches the view model from the off-screen control once the image has been
			// captured.
			chart.DataContext = null;
		}

		/// <summary>
		/// The control is never placed in a window, so no layout pass would occur on its own.
		/// Arrange and UpdateLayout are forced on the Viewbox, the control and its inner chart so
		/// that ExportToImage renders a laid-out chart rather than an empty one.
		/// </summary>
		private static FrameworkElement CreateChartControl(INotifyPropertyChanged curveViewModel)
		{
			var legacyVersionEquityCurveControl = new EquityCurveControl
			{
				DataContext = curveViewModel,
				Background = new SolidColorBrush(Colors.White)
			};
			// The arrange rectangle is 10 units larger in each direction than the size assigned to
			// the control.
			var measuredSize = new Size(CurveWidth + 10, CurveHeight + 10);

			var viewboxParentControl = new Viewbox
			{
				Child = legacyVersionEquityCurveControl,
				Width = CurveWidth,
				Height = CurveHeight
			};
			viewboxParentControl.Arrange(new Rect(measuredSize));
			viewboxParentControl.UpdateLayout();

			legacyVersionEquityCurveControl.Width = CurveWidth;
			legacyVersionEquityCurveControl.Height = CurveHeight;
			legacyVersionEquityCurveControl.Arrange(new Rect(measuredSize));
			legacyVersionEquityCurveControl.UpdateLayout();

			legacyVersionEquityCurveControl.chart.Arrange(new Rect(measuredSize));
			legacyVersionEquityCurveControl.chart.UpdateLayout();

			return legacyVersionEquityCurveControl;
		}

		/// <summary>
		/// Layout: row 0 is empty, rows 1 and 2 hold starting and ending cash, row 3 is blank, row
		/// 4 holds column headers with an empty first cell, and metrics start at row 5. For
		/// example, three metrics occupy rows 5 to 7.
		/// </summary>
		private void BuildPresentationResults(ResultsPresentationViewModel presentationResults, Worksheet worksheet)
		{
			worksheet.Name = GetString("BackTest_ResultsPresentation");

			worksheet.Cells[1, 0].SetValue(GetString("BackTest_StartingCash"));
			worksheet.Cells[1, 1].SetValue((double)presentationResults.StartingCash);
			worksheet.Cells[2, 0].SetValue(GetString("BackTest_EndingCash"));
			worksheet.Cells[2, 1].SetValue((double)presentationResults.EndingCash);

			FillCells(worksheet, 4, "", GetString("BackTest_ResultsPresentation_AllTrades"), GetString("BackTest_ResultsPresentation_LongTrades"), GetString("BackTest_ResultsPresentation_ShortTrades"));

			int row = 5;
			foreach (var metricsRow in presentationResults.Items)
			{
				FillCell(worksheet, row, 0, metricsRow.Name);
				FillCell(worksheet, row, 1, metricsRow.AllTrades);
				FillCell(worksheet, row, 2, metricsRow.LongTrades);
				FillCell(worksheet, row, 3, metricsRow.ShortTrades);
				row++;
			}

			// Four columns are fitted, matching the name column plus the all, long and short
			// columns.
			for (int column = 0; column < 4; column++)
			{
				worksheet.Columns[column].AutoFitWidth();
			}
		}

		private static void FillCell(Worksheet worksheet, int row, int column, MetricValueModel metric)
		{
			CellSelection cell = worksheet.Cells[row, column];
			cell.SetForeColor(ColorsMap[metric.Color]);

			// A metric with no value leaves the cell empty, but the colour and any percentage
			// format are still applied.
			if (metric.Value.HasValue)
			{
				cell.SetValue(CellValueFactory.Create((double)metric.Value.Value));
			}

			if (metric.IsPercentage)
			{
				cell.SetFormat(PercentageFormat);
			}
		}

		/// <summary>
		/// Row 0 holds six headers, and each trade takes the next row starting at row 1.
		/// </summary>
		private void BuildSimulatedTrades(IEnumerable<SimulatedTradeDataRow> simulatedTrades, Worksheet worksheet)
		{
			worksheet.Name = GetString("BackTest_SimulatedTrades");
			FillCells(worksheet, 0, GetString("Text_Date"), GetString("BackTest_SimulatedTrades_Activity"), GetString("BackTest_SimulatedTrades_TradeType"), GetString("BackTest_SimulatedTrades_TradeActionPrice"), GetString("BackTest_SimulatedTrades_TicksMadeLost"), GetString("BackTest_SimulatedTrades_Pnl"));

			int row = 1;
			foreach (var item in simulatedTrades)
			{
				// Written with invariant culture and text format, so the date text does not depend
				// on the user's locale.
				FillCell(worksheet, row, 0, item.Date.ToString(CultureInfo.InvariantCulture));
				FillCell(worksheet, row, 1, item.Activity);
				FillCell(worksheet, row, 2, item.TradeType);
				FillCell(worksheet, row, 3, item.Price);

				// Uses the numeric value when present so the spreadsheet can calculate with it.
				// Otherwise it falls back to MadeLost. Pnl below follows the same pattern.
				if (!item.MadeLostValue.HasValue)
				{
					FillCell(worksheet, row, 4, item.MadeLost);
				}
				else
				{
					FillCell(worksheet, row, 4, item.MadeLostValue.Value);
				}

				if (!item.PnlValue.HasValue)
				{
					FillCell(worksheet, row, 5, item.Pnl);
				}
				else
				{
					FillCell(worksheet, row, 5, item.PnlValue.Value);
				}

				row++;
			}

			for (int column = 0; column < 6; column++)
			{
				worksheet.Columns[column].AutoFitWidth();
			}
		}

		/// <summary>
		/// Writes the strings into consecutive columns of one row starting at column 0. An empty
		/// string produces a blank text-formatted cell, as used for the corner of the metrics
		/// header.
		/// </summary>
		private static void FillCells(Worksheet worksheet, int rowIndex, params string[] data)
		{
			for (var i = 0; i < data.Length; i++)
			{
				FillCell(worksheet, rowIndex, i, data[i]);
			}
		}

		private static void FillCell(Worksheet worksheet, int row, int column, decimal value)
		{
			worksheet.Cells[row, column].SetValue(CellValueFactory.Create((double)value));
		}

		private static void FillCell(Worksheet worksheet, int row, int column, string value)
		{
			CellSelection cell = worksheet.Cells[row, column];
			cell.SetFormat(DefaultFormat);
			cell.SetValue(value);
		}

		/// <summary>
		/// Resolves through the provider current at call time, so sheet names and headers follow
		/// the language active when the export runs.
		/// </summary>
		private string GetString(string key)
		{
			return _localizationRegistry.CurrentProvider.GetString(key);
		}

		protected virtual void Dispose(bool disposing)
		{
			_taskScheduler.Dispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
