/*
 * Builds log-on hit parameters by taking the event parameters produced by the
 * EventAnalyticsConverter base, then adding the account type and account operator id as custom
 * dimensions.
 */
using SolnoTix.Services.Analytics;
using System.Collections.Specialized;

namespace GoogleAnalytics.Services.Converters
{
    public class LogOnAnalyticsConverter : EventAnalyticsConverter<LogOnAnalytics>
    {
		protected override NameValueCollection ConvertTyped(LogOnAnalytics analytics)
		{
			var request = base.ConvertTyped(analytics);
			request.Add(Enums.Parameters.CustomDimension3, analytics.AccountType.ToString());
			request.Add(Enums.Parameters.CustomDimension57, analytics.AccountOperatorId.ToString());

			return request;
		}
	}
}
