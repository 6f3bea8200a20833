/*
 * Lists where a trade was started, numbered 0 to 14. Each member carries a TradeOriginAttribute
 * with two string codes that are separate from its enum value. The second code is null for Unknown
 * and ReversePosition.
 */
namespace SolnoTix.Services.TradeOrigins
{
	public enum TradeOrigin
	{
		[TradeOriginAttribute("0", null)]
		Unknown = 0,

		[TradeOriginAttribute("40", "308")]
		TradingSystem = 1,

		[TradeOriginAttribute("41", "309")]
		MarketSearchDealButtons = 2,

		[TradeOriginAttribute("42", "310")]
		OpenPositionsCloseButton = 3,

		[TradeOriginAttribute("43", "311")]
		CloseAllPositionsForMarket = 4,

		[TradeOriginAttribute("44", "312")]
		CloseAllPositions = 5,

		[TradeOriginAttribute("45", "313")]
		TradeFromChart = 6,

		[TradeOriginAttribute("46", "314")]
		OneClickOrder = 7,

		[TradeOriginAttribute("47", "315")]
		WatchlistDealButtons = 8,

		[TradeOriginAttribute("48", "316")]
		WatchlistRightClickMenuDeal = 9,

		[TradeOriginAttribute("49", "317")]
		MarketSearchRightClickMenuDeal = 10,

		[TradeOriginAttribute("50", "318")]
		WatchlistClickOnPrice = 11,

		[TradeOriginAttribute("51", "319")]
		MarketSearchClickOnPrice = 12,

		/// <summary>
		/// Its codes, 273 and 307, fall outside the consecutive runs used by the members above.
		/// </summary>
		[TradeOriginAttribute("273", "307")]
		ReTradeFromOpenPositions = 13,

		[TradeOriginAttribute("275", null)]
		ReversePosition = 14
	}
}
