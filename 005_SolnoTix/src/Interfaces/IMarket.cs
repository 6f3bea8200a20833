namespace SolnoTix.Interfaces
{
    using System;
    using SolnoTix.Enums;
    using SolnoTix.Models;

    /// <summary>
    /// Market
    /// </summary>
    public interface IMarket : IMarketBaseInfo
    {
        /// <summary>
        /// Expiry (UTC)
        /// </summary>
        DateTime? ExpiryUtc { get; }

        /// <summary>
        /// Product type ID
        /// </summary>
        ProductType ProductType { get; }

        /// <summary>
        /// Number of decimal places used by market
        /// </summary>
        int PriceDecimalPlaces { get; }

        /// <summary>
        /// Conversion factor related to Whole numbers for Trailing Stop
        /// </summary>
        decimal? TrailingStopConversionFactor { get; }

        /// <summary>
        /// Conversion factor related to Whole numbers
        /// </summary>
        decimal? QuantityConversionFactor { get; }

        /// <summary>
        /// Bet per value
        /// </summary>
        decimal? BetPer { get; }

        /// <summary>
        /// The number of decimal places by which you can divide points.
        /// </summary>
        int PointFactorDivisor { get; }

        /// <summary>
        /// Determines whether the current market is an FX market.
        /// </summary>
        bool IsFxMarket { get; }

        /// <summary>
        /// Gets a value indicating whether the market is a spot fx market.
        /// </summary>
        bool IsSpotFxMarket { get; }

        /// <summary>
        /// Type of the market.
        /// </summary>
        MarketType MarketType { get; }

        /// <summary>
        /// Rate in which the market level can be traded
        /// it's multiplied by the level from which the 
        /// order is being set, available in improved version
        /// of the api
        /// <see cref="IMarket.MinDistance"/>
        /// </summary>
        [Obsolete("Does not work in new season page")]
        decimal? MinDistanceRate { get; }

        /// <summary>
        /// Default value that should be used for amount when dealing small markets
        /// </summary>
        decimal AmountDefaultValue { get; }

        /// <summary>
        /// Min distance from current live price (in points) to minimum distance set for the TAL.
        /// If null output string should be N/A.
        /// </summary>
        decimal? WebMinSize { get; }

        /// <summary>
        /// Minimum allowed size
        /// </summary>
        decimal MinSize { get; }

        /// <summary>
        /// Minimum trading distance from the current price (points)
        /// </summary>
        decimal? MinDistance { get; }

        /// <summary>
        /// Units value of MinDistance property
        /// </summary>
        DistanceUnit MinDistanceUnits { get; }

        /// <summary>
        /// Similar like the MinDistance above, but applies to guaranteed orders
        /// </summary>
        decimal? GuaranteedOrderMinDistance { get; }

        /// <summary>
        /// Units value of the GuaranteedOrderMinDistance property
        /// </summary>
        DistanceUnit GuaranteedOrderMinDistanceUnits { get; }

        /// <summary>
        /// Returns guaranteed minimum distance points rate for specified price.
        /// If the market doesn't support guarenteed orders the method returns null.
        /// </summary>
        /// <param name="parentPrice">
        /// The parent price.
        /// </param>
        decimal? GetGuaranteedMinDistanceRate(decimal? parentPrice);

        /// <summary>
        /// Converts number to accurate price for the market (depends on Point value and Price decimal places)
        /// </summary>
        /// <param name="points">point size</param>
        /// <returns>accurate price</returns>
        decimal ToPrice(decimal points);

        /// <summary>
        /// Converts number to accurate price for the market (depends on Point value and Price decimal places)
        /// </summary>
        /// <param name="points">point size</param>
        /// <returns>price</returns>
        decimal? ToPrice(decimal? points);

        /// <summary>
        /// Converts points to accurate price for the market (depends on Point value and Price decimal places)
        /// </summary>
        /// <param name="price">Price</param>
        /// <returns>accurate points</returns>
        decimal ToPoints(decimal price);

        /// <summary>
        /// Get formated view of knockout banner
        /// </summary>
        /// <param name="level">knockout level</param>
        /// <returns>Formated knockout till</returns>
        string FormatKnockoutLevel(decimal level);

        /// <summary>
        /// Get formatted name of knockout market name with knockout banner
        /// </summary>
        /// <param name="level">knockout level</param>
        /// <returns>Formatted knockout name for the markets</returns>
        string GetMarketNameWithKnockoutLevel(decimal level);

        /// <summary>
        /// Type of underlying market
        /// </summary>
        MarketUnderlyingType UnderlyingType { get; }

        /// <summary>
        /// True if currency code uses dot, otherwise false
        /// </summary>
        bool FxFormattingEnabled { get; }

        /// <summary>
        /// Send orders to market if YES. Otherwise ignores orders and does not send it to market
        /// </summary>
        bool IsDMA { get; }

        /// <summary>
        /// Determines whether market is knockout or not
        /// </summary>
        bool IsKnockout { get; }

        /// <summary>
        /// Extra data for knockout markets.
        /// </summary>
        KnockoutInfoDto KnockoutInfo { get; set; }

        /// <summary>
        /// Checks whether the market is JPY.
        /// </summary>
        bool IsFxJpyMarket { get; }

        /// <summary>
        /// Checks whether the market is Knockout and the underlying type is Index.
        /// </summary>
        bool IsKoIndexMarket { get; }

        /// <summary>
        /// Returns formatted KnockoutPrice for the market.
        /// </summary>
        /// <param name="price">
        /// The price.
        /// </param>
        string FormattedKnockoutPrice(decimal? price);
    }
}
