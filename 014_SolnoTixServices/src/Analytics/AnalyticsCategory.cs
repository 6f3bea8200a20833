/*
 * Defines a fixed set of analytics category values as an Enumeration subclass. Each static
 * property is built once through the shared EnumerationSource: Create passes the display name to
 * the source, and the source's factory lambda receives an id and that name and calls the private
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using IxneDor.Enums;

namespace SolnoTix.Services.Analytics
{
	[SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
	public class AnalyticsCategory : Enumeration
	{
		/// <summary>
		/// Static field initializers run in textual order, so this source must stay above the
		/// properties. If it were moved below them, Create would read a null Source.
		/// </summary>
		protected static readonly EnumerationSource<AnalyticsCategory> Source =
			new EnumerationSource<AnalyticsCategory>((id, name) => new AnalyticsCategory(id, name));

		public static AnalyticsCategory TradingPlatform { get; } = Create("Trading Platform");

		public static AnalyticsCategory Research { get; } = Create("News, Ecal, and Research");

		public static AnalyticsCategory Reports { get; } = Create("Reports");

		public static AnalyticsCategory Alert { get; } = Create("Alert");

		public static AnalyticsCategory DealTicket { get; } = Create("Deal Ticket");

		public static AnalyticsCategory ChartInteractions { get; } = Create("Chart Interactions");

		public static AnalyticsCategory WatchlistConfigurations { get; } = Create("Watchlist Configurations");

		public static AnalyticsCategory CustomDimension { get; } = Create("Custom Dimension");

		public static AnalyticsCategory NewsComponent { get; } = Create("News Component");

		public static AnalyticsCategory MarketAnalysis { get; } = Create("Market Analysis");

		/// <summary>
		/// The display name here is "Trading Central", not the property name.
		/// </summary>
		public static AnalyticsCategory Recognia { get; } = Create("Trading Central");

		public static AnalyticsCategory Autochartist { get; } = Create("Autochartist");
		public static AnalyticsCategory ZeroFundsAccountFunding { get; } = Create("Zero Funds Account Funding");

		/// <summary>
		/// Private, so instances come only from the source's factory lambda.
		/// </summary>
		private AnalyticsCategory(int id, string name)
			: base(id, name)
		{
		}

		/// <summary>
		/// The source supplies the id that goes with this name.
		/// </summary>
		protected static AnalyticsCategory Create(string key)
		{
			return Source.Create(key);
		}
	}
}
