/*
 * Event actions numbered implicitly from zero in declaration order, so inserting a member shifts
 * the value of every later one.
 */
namespace SolnoTix.Services.Enums
{
	public enum EventActions
	{
		Logout,
		Login,
		ThemeChange,
		AccountChange,
		MarketSearch,
		AllFxMarketSearch,
		TradingModeChange,
		LanguageChange,
		RefreshTradeHistory,
		RefreshOrderHistory,
		AddMarketToWatchlist,
		LaunchApplication,

		PriceAlertSet,
		PriceAlertReceived,

		GettingStartedWalkthrough,
		GettingStartedLaunch,
		DemoAccountExpiryApplied,
		DemoAccountExpiryRejected,

		PlaceOrder,
		ChangeOrderPosition,
		ClosePosition,
		OpenPosition,
		ClosePositions
	}
}
