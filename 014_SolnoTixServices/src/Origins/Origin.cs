/*
 * Lists the places a trade or screen action can come from. Each member carries an OriginAttribute
 * with an origin code, an optional hedge code and an optional display name. OriginExtensions reads
 * that attribute by reflection, so each member needs one. Several members share codes and differ
 * only by name.
 */
namespace SolnoTix.Services.Origins
{
    public enum Origin
    {
        /// <summary>
        /// With no hedge code, the hedge id falls back to the plain id "origin0", as it does for
        /// every member given null here.
        /// </summary>
        [Origin("0", null, null)]
        Unknown,

        [Origin("40", "308", null)]
        TradingSystem,

        [Origin("41", "309", "Search For Market")]
        MarketSearchDealButtons,

        [Origin("42", "310", null)]
        OpenPositionsCloseButton,

        [Origin("43", "311", null)]
        CloseAllPositionsForMarket,

        [Origin("44", "312", null)]
        CloseAllPositions,

        [Origin("45", "313", "Chart")]
        TradeFromChart,

        [Origin("46", "314", null)]
        OneClickOrder,

        [Origin("47", "315", "Watchlist")]
        WatchlistDealButtons,

        [Origin("48", "316", "Watchlist - Context menu")]
        WatchlistRightClickMenuDeal,

        [Origin("49", "317", "Search For Market - Context menu")]
        MarketSearchRightClickMenuDeal,

        [Origin("50", "318", "Watchlist - Tile View")]
        WatchlistClickOnPrice,

        [Origin("51", "319", null)]
        MarketSearchClickOnPrice,

        [Origin("273", "307", "Open positions")]
        ReTradeFromOpenPositions,

        [Origin("275", null, null)]
        ReversePosition,

        /// <summary>
        /// The display name goes through the Name property rather than the third constructor
        /// argument. The stored result is the same.
        /// </summary>
        [Origin("0", null, null, Name = "Home Screen")]
        MainMenu,

        [Origin("0", null, null, Name = "Pending Orders")]
        PendingOrders,
        [Origin("0", null, null, Name = "Price Alerts")]
        PriceAlerts,

        [Origin("0", null, null, Name = "Triggered Alert Dialog")]
        TriggeredAlert,

        /// <summary>
        /// Reuses the codes of WatchlistRightClickMenuDeal, so OriginId cannot tell the two apart;
        /// only OriginName can.
        /// </summary>
        [Origin("48", "316", "Watchlist - Tile View - Context menu")]
        WatchlistTileViewContextMenu,

        /// <summary>
        /// Shares codes with TradeFromChart. The context-menu variant below does too.
        /// </summary>
        [Origin("45", "313", "Chart - Quotes Panel")]
        ChartQuotesPanel,

        [Origin("45", "313", "Chart - Quotes Panel - Context menu")]
        ChartQuotesPanelContextMenu,

        [Origin("0", null, null, Name = "Clone Chart")]
        CloneChart,

        [Origin("0", null, null)]
        SpotRisingFallingEdit,

        [Origin("0", null, null)]
        Story
    }
}
