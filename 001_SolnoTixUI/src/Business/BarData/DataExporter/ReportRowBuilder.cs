/*
 * Turns one bar of a report data source into a ReportDataRow. The row holds the local-time date,
 * open/high/low/close, then every adapter's output value at that index, and separately every
 * trading-system adapter's trigger value.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
	public class ReportRowBuilder : IReportRowBuilder
	{
		private readonly IDataFormatter _dataFormatter;

		public ReportRowBuilder(IDataFormatterService dataFormatterService)
		{
			// The formatter is fetched once here and then reused for every row.
			_dataFormatter = dataFormatterService.GetFormatter();
		}

		public ReportDataRow GetReportDataRow(IReportDataSource source, int barIndex)
		{
			// A bar that is not an IPriceBar yields null, and ReportBuilder skips that row.
			var bar = source.Bars[barIndex] as IPriceBar;
			if (bar == null)
			{
				return null;
			}

			var localDate = _dataFormatter.ConvertToLocalTime(bar.Date);

			var result = new ReportDataRow
			{
				Date = localDate,
				BarValues = new[] { bar.Open, bar.High, bar.Low, bar.Close },
			};

			var outputValues = new List<double>();
			var triggerValues = new List<bool>();

			// All output values go into one list and all trigger values into another, so a row
			// holds every output first and every trigger after, in adapter order.
			foreach (var algorithm in source.Adapters)
			{
				outputValues.AddRange(algorithm.Outputs.Select(output => output.Series[barIndex]));

				if (algorithm is SolnoTix.Algo.Core.Interfaces.ITradingSystemAdapter)
				{
					var adapter = (SolnoTix.Algo.Core.Interfaces.ITradingSystemAdapter)algorithm;
					triggerValues.AddRange(adapter.Triggers.Select(trigger => trigger.Series[barIndex]));
				}
			}

			result.OutputValues = outputValues;
			result.TriggerValues = triggerValues;

			return result;
		}
	}
}
