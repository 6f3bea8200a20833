/*
 * Performance counter filter that enables only the Actions counter, and only when its category is
 * the EventActions value Login or Logout.
 */
namespace SolnoTix.Services.Performance.Filters
{
    using System.Linq;

    using IxneDor.Enums;

    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance.Counters;
    
    public class GoogleAnalyticsFilter : IPerformanceCounterFilter
    {
        private static readonly EventActions[] TimingActions = 
            {
                EventActions.Login,
                EventActions.Logout
            };

        public bool IsEnabled(PerformanceCounterType counter, object category)
        {
            // The is check runs before the cast, so a category of another type, or null, gives
            // false instead of throwing.
            return counter == PerformanceCounterType.Actions && category is EventActions && TimingActions.Contains((EventActions)category);
        }
    }
}
