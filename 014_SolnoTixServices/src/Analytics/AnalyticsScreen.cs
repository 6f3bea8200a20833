/*
 * Fixed set of analytics screen values, each named by a path-like string and built through a
 * shared EnumerationSource. The trade and order screens extend the deal ticket path.
 */
using System.Diagnostics.CodeAnalysis;
using IxneDor.Enums;

namespace SolnoTix.Services.Analytics
{
	[SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
	public class AnalyticsScreen : Enumeration
	{
		/// <summary>
		/// Must stay above the properties, because static initializers run in order and Create
		/// needs this source.
		/// </summary>
		protected static readonly EnumerationSource<AnalyticsScreen> Source =
			new EnumerationSource<AnalyticsScreen>((id, name) => new AnalyticsScreen(id, name));

		public static AnalyticsScreen Home { get; } = Create("/home-screen");

		public static AnalyticsScreen News { get; } = Create("/news-screen");

		public static AnalyticsScreen Alert { get; } = Create("/alert-screen");

		public static AnalyticsScreen DealTicket { get; } = Create("/deal-ticket");

		public static AnalyticsScreen ChartInteractions { get; } = Create("/charts-screen");

		public static AnalyticsScreen DealTicketTrade { get; } = Create("/deal-ticket/trade");

		public static AnalyticsScreen DealTicketOrder { get; } = Create("/deal-ticket/order");

		/// <summary>
		/// Private, so only the source's factory lambda creates instances.
		/// </summary>
		private AnalyticsScreen(int id, string name)
			: base(id, name)
		{
		}

		protected static AnalyticsScreen Create(string key)
		{
			return Source.Create(key);
		}
	}
}
