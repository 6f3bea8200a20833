/*
 * Produces the report's column titles. There are six localized bar columns, then for each non-null
 * adapter one column per output named adapter_output. A trading-system adapter also adds one
 * column per trigger after its outputs. ReportBuilder passes the result straight to the strategy's
 * BuildHeader.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using IxneDor.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
	public class ReportHeaderBuilder : IReportHeaderBuilder
	{
		internal const string HeaderDateKey = "Text_Date";
		internal const string HeaderTimeKey = "Text_Time";
		internal const string HeaderOpenKey = "Text_Open";
		internal const string HeaderHighKey = "Text_High";
		internal const string HeaderLowKey = "Text_Low";
		internal const string HeaderCloseKey = "Text_Close";

		private readonly ILocalizationRegistry _localizationRegistry;
		
		public ReportHeaderBuilder(ILocalizationRegistry localizationRegistry)
		{
			_localizationRegistry = localizationRegistry;
		}

		public IEnumerable<string> GetHeaders(IReportDataSource source, bool addTriggerPrefix)
		{
			var result = new List<string>
			{
				GetString(HeaderDateKey),
				GetString(HeaderTimeKey),
				GetString(HeaderOpenKey),
				GetString(HeaderHighKey),
				GetString(HeaderLowKey),
				GetString(HeaderCloseKey)
			};

			foreach (var algorithm in source.Adapters.Where(adapter => adapter != null))
			{
				// For example, an adapter named MA with outputs Fast and Slow adds the columns
				// MA_Fast and MA_Slow.
				result.AddRange(algorithm.Outputs.Select(output => algorithm.Name + @"_" + output.Name));

				if (algorithm is ITradingSystemAdapter)
				{
					var adapter = (ITradingSystemAdapter)algorithm;
					// When addTriggerPrefix is false, a trigger column carries only the trigger
					// name, so same-named triggers on two adapters get identical titles.
					result.AddRange(adapter.Triggers.Select(trigger => addTriggerPrefix ? adapter.Name + @"_" + trigger.Name : trigger.Name));
				}
			}

			return result;
		}

		private string GetString(string key)
		{
			return _localizationRegistry.CurrentProvider.GetString(key, false);
		}
	}
}
