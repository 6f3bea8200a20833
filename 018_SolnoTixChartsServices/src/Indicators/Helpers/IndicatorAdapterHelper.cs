/*
 * Returns a trading system's distinct output group names, or one empty-string group when it has no
 * outputs, so callers get at least one group.
 */
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Helpers
{
    public static class IndicatorAdapterHelper
    {
        public static string[] GetOutputGroups(this ITradingSystemAdapter adapter)
        {
            var groups = adapter.Outputs.Select(p => p.GroupName).Distinct().ToArray();

            if (groups.Length > 0)
            {
                return groups;
            }

            return new[] { string.Empty };
        }
    }
}
