/*
 * Holds a market's configuration as received on the wire and derives trading rules from it: size
 * limits, minimum distances, point and price conversion, and display formatting. Several enum
 * properties are backed by private serialized int fields, so the wire carries ids while callers
 * see enums. Size setters round as they store, with minimums rounded up and maximums rounded down
 * to two decimals, and the long and short maximums fall back to MaxSize when unset. Update copies
 * another instance through the same setters. Conversion failures are logged and rethrown as
 * InvalidOperationException carrying the market's settings.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using IxneDor.Helpers;
using IxneDor.Logging;
using GALVENO.Services.Logging;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Models;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiMarketInformationDTO : IMarket, IMarketBaseInfo
    {
        /// <summary>
        /// These are the fallback minimum sizes used when WebMinSize is absent: CFD markets use 0.1
        /// and all other markets use 0.01 (see DefaultMinSize).
        /// </summary>
        private static readonly decimal CfdDefaultMinSize = 0.1m;
        private static readonly decimal NonCfdDefaultMinSize = 0.01m;
        /// <summary>
        /// Markets whose Name ends with this suffix, matched ordinally and case-sensitively, report
        /// no expiry.
        /// </summary>
        private const string DftMarketPostfix = "DFT";
        /// <summary>
        /// Number of decimal places that RoundAmount keeps for size values.
        /// </summary>
        private const int AmountDecimalPlaces = 2;

        /// <summary>
        /// Filled lazily by the Logger property on first use.
        /// </summary>
        private ILogger _logger;

        [DataMember]
        public string UnderlyingRicCode { get; set; }

        [DataMember]
        public string NewsUnderlyingOverrideType { get; set; }

        [DataMember]
        public string NewsUnderlyingOverrideCode { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember]
        public string MobileShortName { get; set; }

        /// <summary>
        /// Uses WebMinSize whenever it has a value, even zero or a negative one, whereas
        /// AmountDefaultValue also requires it to be positive.
        /// </summary>
        public decimal MinSize { get { return WebMinSize ?? DefaultMinSize; } }

        [DataMember]
        public decimal? MinDistance { get; set; }

        /// <summary>
        /// Casts the serialized id directly, so an id with no named enum member passes through as
        /// an unnamed value instead of failing.
        /// </summary>
        public MarketType MarketType { get { return (MarketType)_marketTypeId; } set { _marketTypeId = (int)value; } }

        public DistanceUnit MinDistanceUnits { get { return (DistanceUnit)_minDistanceUnits; } set { _minDistanceUnits = (int)value; } }

        [DataMember] public decimal? GuaranteedOrderMinDistance { get; set; }

        /// <summary>
        /// These private fields carry the raw ids for serialization under the public names, and the
        /// enum properties cast to and from them.
        /// </summary>
        [DataMember(Name = "MarketTypeId")] private int _marketTypeId;
        [DataMember(Name = "MinDistanceUnits")] private int _minDistanceUnits;
        [DataMember(Name = "GuaranteedOrderMinDistanceUnits")] private int? _guaranteedOrderMinDistanceUnits;

        [DataMember]
        public decimal? WebMinSize
        {
            get { return _webMinSize; }
            // Stored rounded up to two decimals, so 0.123 becomes 0.13 and 0.1 stays 0.1; null
            // stays null.
            set { _webMinSize = RoundMinAmount(value); }
        }
        
        [DataMember(Name = "MaxSize")]
        public decimal? MaxSize
        {
            get { return _maxSize; }
            // Stored rounded down to two decimals, so 99.999 becomes 99.99; null stays null.
            set { _maxSize = RoundMaxAmount(value); }
        }

        [DataMember(Name = "MaxLongSize")]
        public decimal? MaxLongSize
        {
            // Returns MaxSize when no separate long limit is stored; MaxShortSize below works the
            // same way.
            get { return _maxLongSize ?? MaxSize; }
            set { _maxLongSize = RoundMaxAmount(value); }
        }

        [DataMember(Name = "MaxShortSize")]
        public decimal? MaxShortSize
        {
            get { return _maxShortSize ?? MaxSize; }
            set { _maxShortSize = RoundMaxAmount(value); }
        }

        [DataMember]
        public int PriceDecimalPlaces { get; set; }

        [DataMember]
        public decimal? BetPer { get; set; }

        [DataMember]
        public int PointFactorDivisor { get; set; }

        [DataMember]
        public int? DefaultQuoteLength { get; set; }

        [DataMember]
        public int MarketSettingsTypeId { get; set; }

        /// <summary>
        /// These backing fields hold values that the setters have already rounded.
        /// </summary>
        private decimal? _webMinSize;
        private decimal? _maxSize;
        private decimal? _maxLongSize;
        private decimal? _maxShortSize;

        /// <summary>
        /// This field is serialized directly under ExpiryUtc, so the stored expiry travels on the
        /// wire even for DFT markets, while the public property hides it.
        /// </summary>
        [DataMember(Name = "ExpiryUtc")]
        private DateTime? _expiryUtc;

        [DataMember(Name = "GuaranteedOrderPremiumUnits")]
        private int? _guaranteedOrderPremiumUnits;

        public DateTime? ExpiryUtc
        {
            // Reports null for DFT markets regardless of the stored value.
            get { return IsDftMarket ? null : _expiryUtc; }
            set { _expiryUtc = value; }
        }

        [DataMember]
        public int MarketUnderlyingTypeId { get; set; }

        [DataMember]
        public bool AllowRollover { get; set; }

        [DataMember]
        public bool AllowGuaranteedOrders { get; set; }

        [DataMember]
        public decimal? GuaranteedOrderPremium { get; set; }

        [DataMember]
        public int? Weighting { get; set; }

        public GuaranteedOrderPremiumUnitType GuaranteedOrderPremiumUnits
        {
            // A missing unit id reads as Undefined. Any assignment, Undefined included, stores a
            // value, so the field is non-null afterwards.
            get { return _guaranteedOrderPremiumUnits == null ? GuaranteedOrderPremiumUnitType.Undefined : (GuaranteedOrderPremiumUnitType)_guaranteedOrderPremiumUnits.Value; }
            set { _guaranteedOrderPremiumUnits = (int)value; }
        }

        private ILogger Logger
        {
            // Resolves the default application logger on first access and caches it in _logger.
            get { return _logger ?? (_logger = AppLogger.Default); }
        }

        public MarketUnderlyingType UnderlyingType
        {
            get { return (MarketUnderlyingType)MarketUnderlyingTypeId; }
            set { MarketUnderlyingTypeId = (int)value; }
        }

        public bool IsFxMarket
        {
            get { return UnderlyingType == MarketUnderlyingType.FX; }
        }

        public bool IsSpotFxMarket
        {
            // Spot FX is told apart from other FX by a trailing-stop conversion factor strictly
            // between 0 and 1: 0.1 qualifies, while 1 or null does not.
            get { return UnderlyingType == MarketUnderlyingType.FX && TrailingStopConversionFactor.HasValue && TrailingStopConversionFactor.Value > 0 && TrailingStopConversionFactor.Value < 1; }
        }

        private bool IsDftMarket
        {
            // A null Name counts as not DFT.
            get { return Name?.EndsWith(DftMarketPostfix, StringComparison.Ordinal) ?? false; }
        }

        /// <summary>
        /// Reads the settings type id as the product type. There is no setter, so change
        /// MarketSettingsTypeId instead.
        /// </summary>
        public ProductType ProductType { get { return (ProductType)MarketSettingsTypeId; } }

        [DataMember]
        public decimal? QuantityConversionFactor { get; set; }

        [DataMember]
        public decimal? TrailingStopConversionFactor { get; set; }

        [DataMember]
        public int MarketCurrencyId { get; set; }

        [DataMember]
        public bool IsDMA { get; set; }

        [DataMember]
        public bool IsKnockout { get; set; }

        [DataMember(Name = "Knockout")]
        public KnockoutInfoDto KnockoutInfo { get; set; }

        [DataMember]
        public decimal? PriceTolerance { get; set; }

        [DataMember]
        public decimal? PriceToleranceUnits { get; set; }

        public bool IsFxJpyMarket
        {
            get
            {
                // Compares raw ids 4 and 8, which the inline notes name as FX and JPY, rather than
                // using the enum properties.
                return MarketUnderlyingTypeId == 4 && // FX market
                       MarketCurrencyId == 8; // JPY
            }
        }

        public bool IsKoIndexMarket
        {
            // Requires the knockout flag, underlying type id 2 and the same currency id 8 used by
            // IsFxJpyMarket.
            get { return IsKnockout && MarketUnderlyingTypeId == 2 /*MarketUnderlyingTypeId.SpotIndex*/
                        && MarketCurrencyId == 8 /* CurrencyId of JPY, hardcoded because it is RIC dependent*/; }
        }

        public string FormattedKnockoutPrice(decimal? price)
        {
            // Formats a non-null price with one decimal in the current culture, so 1234.56 gives
            // 1234.6; null yields null.
            return price != null ? string.Format("{0:F1}", price) : null;
        }

        public bool FxFormattingEnabled
        {
            // ...don't format the UnitsPerPoint for an FX market where it`s terms are "per point" ("s" on the end)
            get { return IsFxMarket && ProductType != ProductType.SpreadBetting; }
        }

        public DistanceUnit GuaranteedOrderMinDistanceUnits
        {
            get { return _guaranteedOrderMinDistanceUnits.HasValue ? ((DistanceUnit)_guaranteedOrderMinDistanceUnits.Value) : DistanceUnit.Undefined; }
            set { _guaranteedOrderMinDistanceUnits = (int)value; }
        }

        public ApiMarketInformationDTO()
        {
            // Gives a new instance a divisor of 100 before any values arrive; Update replaces it
            // with the source's divisor.
            PointFactorDivisor = 100;
        }

        public decimal? GetMaxSize(bool? isBuy)
        {
            // A null direction returns MaxSize. True picks the long limit and false the short one,
            // and each of those falls back to MaxSize.
            return isBuy.HasValue
                ? isBuy.Value ? MaxLongSize : MaxShortSize
                : MaxSize;
        }

        public decimal DefaultMinSize
        {
            // CFD markets default to 0.1 and every other product type to 0.01.
            get { return ProductType == ProductType.ContractForDifference ? CfdDefaultMinSize : NonCfdDefaultMinSize; }
        }

        public decimal AmountIncrement
        {
            get
            {
                // How do we calculate how much to increment by? Increments are always a power of 10
                // E.g. Log10(10) = 1, Log10(100) = 2; because we're rounding down, if we have 50.50 then we'll still
                // go to 10 and then come back to the smallest whole number.
                return (decimal)Math.Pow(10, Math.Floor(Math.Log10((double)AmountDefaultValue)));
            }
        }

        public decimal AmountDefaultValue
        {
            // A zero, negative or missing WebMinSize falls back to DefaultMinSize.
            get { return WebMinSize.HasValue && WebMinSize.Value > 0 ? WebMinSize.Value : DefaultMinSize; }
        }

        /// <summary>
        /// Returns the rate for the min distance
        /// </summary>
        public decimal? MinDistanceRate
        {
            // Null when MinDistance is unset; otherwise converted by the ToRate helper using the
            // market's price decimal places.
            get { return MinDistance?.ToRate(PriceDecimalPlaces); }
        }

        #region methods

        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(Name) ? base.ToString() : Name;
        }

        public decimal? GetGuaranteedMinDistanceRate(decimal? parentPrice)
        {
            // Returns null when either the parent price or the guaranteed minimum distance is
            // missing.
            if (!parentPrice.HasValue)
                return null;

            if (GuaranteedOrderMinDistance == null)
                return null;

            // Percentage distances scale the parent price, so a distance of 0.5 at a price of 2000
            // gives 10.
            if (GuaranteedOrderMinDistanceUnits == DistanceUnit.Percentage)
            {
                return parentPrice.Value * GuaranteedOrderMinDistance.Value / 100;
            }

            // Any other unit multiplies the distance by BetPer, and a null BetPer counts as 0,
            // which makes the result 0.
            return GuaranteedOrderMinDistance.Value * BetPer.GetValueOrDefault();
        }

        /// <summary>
        /// Updates to the new market
        /// </summary>
        /// <param name="market"></param>
        internal void Update(ApiMarketInformationDTO market)
        {
            // Values are copied through the public setters, so sizes pass through rounding again.
            // UnderlyingRicCode, the news override fields, AllowGuaranteedOrders, Weighting and
            // IsDMA are not copied and keep their current values.
            MarketId = market.MarketId;
            Name = market.Name;
            MobileShortName = market.MobileShortName;
            MarketSettingsTypeId = market.MarketSettingsTypeId;
            MinDistance = market.MinDistance;
            MinDistanceUnits = market.MinDistanceUnits;
            WebMinSize = market.WebMinSize;
            MaxSize = market.MaxSize;
            PriceDecimalPlaces = market.PriceDecimalPlaces;
            DefaultQuoteLength = market.DefaultQuoteLength;
            // Reads through the getter, so a DFT source copies null rather than its stored expiry.
            ExpiryUtc = market.ExpiryUtc;
            MarketUnderlyingTypeId = market.MarketUnderlyingTypeId;
            AllowRollover = market.AllowRollover;
            GuaranteedOrderPremium = market.GuaranteedOrderPremium;
            GuaranteedOrderPremiumUnits = market.GuaranteedOrderPremiumUnits;
            GuaranteedOrderMinDistance = market.GuaranteedOrderMinDistance;
            GuaranteedOrderMinDistanceUnits = market.GuaranteedOrderMinDistanceUnits;
            // These getters return MaxSize when the source has no separate limit. Afterwards this
            // instance stores explicit long and short values, which no longer follow later changes
            // to MaxSize.
            MaxLongSize = market.MaxLongSize;
            MaxShortSize = market.MaxShortSize;
            BetPer = market.BetPer;
            PointFactorDivisor = market.PointFactorDivisor;
            QuantityConversionFactor = market.QuantityConversionFactor;
            TrailingStopConversionFactor = market.TrailingStopConversionFactor;
            MarketType = market.MarketType;
            MarketCurrencyId = market.MarketCurrencyId;
            IsKnockout = market.IsKnockout;
            KnockoutInfo = market.KnockoutInfo;

            // Price tolerance values are copied only when present, so a null in the source keeps
            // the current tolerance.
            if (market.PriceTolerance != null)
            {
                PriceTolerance = market.PriceTolerance;
            }
            if (market.PriceToleranceUnits != null)
            {
                PriceToleranceUnits = market.PriceToleranceUnits;
            }
        }

        public decimal ToPrice(decimal points)
        {
            try
            {
                // A missing BetPer or TrailingStopConversionFactor counts as 1, and the result is
                // rounded to PriceDecimalPlaces. Any exception from the calculation is logged and
                // rethrown wrapped with the market's settings.
                return Calculator.ToPrice(PointFactorDivisor, BetPer ?? 1, TrailingStopConversionFactor ?? 1, points).Round(PriceDecimalPlaces);
            }
            catch (Exception ex)
            {
                throw HandleCalculationException(ex);
            }
        }

        public decimal? ToPrice(decimal? points)
        {
            // Null points map to null without calling the calculator.
            return points.HasValue ? (decimal?)ToPrice(points.Value) : null;
        }

        public decimal ToPoints(decimal price)
        {
            try
            {
                // Uses the same defaults as ToPrice, but the resulting points are not rounded.
                return Calculator.ToPoints(PointFactorDivisor, BetPer ?? 1, TrailingStopConversionFactor ?? 1, price);
            }
            catch (Exception ex)
            {
                throw HandleCalculationException(ex);
            }
        }

        public string FormatKnockoutLevel(decimal level)
        {
            // FX markets quoted in JPY always show two decimals.
            if (IsFxJpyMarket)
                return string.Format("{0:F2}", level);
            
            // Otherwise the decimal places follow BetPer's invariant text. BetPer 0.25 gives 2
            // places and 5 gives 0. Trailing zeros count, so 0.50 gives 2, and a null BetPer is
            // treated as 1, which gives 0.
            var minTick = BetPer ?? 1;
            var parts = minTick.ToString(CultureInfo.InvariantCulture).Split('.');
            var decimalPlaces = parts.Length > 1 ? parts[1].Length : 0;

            // Formats in the current culture.
            return string.Format("{0:F" + decimalPlaces  + "}", level);
        }

        public string GetMarketNameWithKnockoutLevel(decimal level)
        {
            // append format knockout level
            return Name + " "+ FormatKnockoutLevel(level);
        }
        
        private Exception HandleCalculationException(Exception ex)
        {
            // The message lists the name, the id and the conversion inputs; BetPer and
            // QuantityConversionFactor appear empty when null.
            string message = string.Format("Invalid configured market: {0}  id={1} \n PFD={2} BP={3} PDP={4} QCF={5}",
                Name, MarketId, PointFactorDivisor, BetPer, PriceDecimalPlaces, QuantityConversionFactor);

            Logger.Warning("{0}\n{1}", message, ex.ToString());
            // Returned rather than thrown, so that callers throw it and keep the original
            // exception as InnerException.
            return new InvalidOperationException(message, ex);
        }

        private static decimal? RoundMinAmount(decimal? value)
        {
            return RoundAmount(value, true);
        }

        private static decimal? RoundMaxAmount(decimal? value)
        {
            return RoundAmount(value, false);
        }
        
        private static decimal? RoundAmount(decimal? value, bool isMin)
        {
            if (!value.HasValue)
            {
                return null;
            }
            
            // The scale is 10 to the power 2, which is 100.
            var twoPower = (decimal)Math.Pow(10, AmountDecimalPlaces);
            // Minimums round up and maximums round down, so 1.234 becomes 1.24 as a minimum and
            // 1.23 as a maximum. Negative values follow Ceiling and Floor, so -1.234 becomes -1.23
            // and -1.24 respectively.
            return isMin
                ? Math.Ceiling(value.Value * twoPower) / twoPower
                : Math.Floor(value.Value * twoPower) / twoPower;
        }

        #endregion
    }
}
