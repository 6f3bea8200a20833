/*
 * Models a tradeable instrument whose identity is its Symbol: Equals, GetHashCode and ToString all
 * use it, and it is also reported as the IMarket name. The IMarket members are mostly fixed: the
 * product type is always CFD, the conversion factors are 1, MinSize is 0, and there is no expiry.
 * Several price, point and knockout members throw NotSupportedException, so IMarket callers must
 * not reach them. Each instance owns a DataSeries collection created in the constructor. Clone
 * builds a fresh instance and copies only the subset of fields that CopyTo handles.
 */
using System;
using IxneDor.Collections;
using IxneDor.Core;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Models;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    /// <summary>
    /// An instrument in the trader system
    /// </summary>
    public sealed class Instrument : ObjectBase, ICloneable, IMarket
    {
        #region Fields
        private string _symbol;
        #endregion
    
        #region Properties

        /// <summary>
        /// Plain int, exposed to IMarket callers as MarketId; it plays no part in equality.
        /// </summary>
        public int InstrumentId { get; set; }

        /// <summary>
        /// Changing Symbol changes the hash code, so an instrument must not be renamed while it
        /// sits in a hash-based set or dictionary.
        /// </summary>
        public string Symbol
        {
            get { return _symbol; }
            set { Set(ref _symbol, value); }
        }
        #endregion

        #region IMarket members

        public DateTime? ExpiryUtc => null;

        public ProductType ProductType => ProductType.ContractForDifference;

        /// <summary>
        /// Explicit implementations, so Name and MarketId can only be reached through an
        /// IMarketBaseInfo reference.
        /// </summary>
        string IMarketBaseInfo.Name => Symbol;
        int IMarketBaseInfo.MarketId => InstrumentId;

        public string Description { get; set; }

        public int PriceDecimalPlaces { get; set; }

        /// <summary>
        /// These factors are fixed at 1 and have no setter.
        /// </summary>
        public decimal? TrailingStopConversionFactor => 1;

        public decimal? QuantityConversionFactor => 1;

        public decimal? BetPer => 1;

        public int PointFactorDivisor => 1;

        public bool IsFxMarket { get; set; }
        public bool IsSpotFxMarket { get; set; }

        public MarketType MarketType { get; set; }
        
        public decimal AmountDefaultValue { get; set; }

        public decimal? WebMinSize { get; set; }

        public bool IsDMA { get; set; }

        public bool IsKnockout { get; set; }
        
        public KnockoutInfoDto KnockoutInfo { get; set; }

        /// <summary>
        /// Each member from here that throws NotSupportedException fails on every call, whatever
        /// the instrument's state.
        /// </summary>
        public bool IsFxJpyMarket => throw new NotSupportedException();

        public bool IsKoIndexMarket => throw new NotSupportedException();

        public string FormattedKnockoutPrice(decimal? price)
        {
            throw new NotSupportedException();
        }

        public decimal MinSize => 0;

        public decimal? MinDistance => 1;

        public DistanceUnit MinDistanceUnits => throw new NotSupportedException();

        public decimal? GuaranteedOrderMinDistance => throw new NotSupportedException();

        public DistanceUnit GuaranteedOrderMinDistanceUnits => throw new NotSupportedException();
        public decimal? MinDistanceRate { get; set; }

        /// <summary>
        /// Ignores parentPrice and always returns 0.
        /// </summary>
        public decimal? GetGuaranteedMinDistanceRate(decimal? parentPrice)
        {
            return 0m;
        }

        public decimal ToPrice(decimal points)
        {
            throw new NotSupportedException();
        }

        public decimal? ToPrice(decimal? points)
        {
            throw new NotSupportedException();
        }

        public decimal ToPoints(decimal price)
        {
            throw new NotSupportedException();
        }

        public string FormatKnockoutLevel(decimal level)
        {
            throw new NotSupportedException();
        }

        public string GetMarketNameWithKnockoutLevel(decimal level)
        {
            throw new NotSupportedException();
        }

        public MarketUnderlyingType UnderlyingType => throw new NotSupportedException();

        /// <summary>
        /// FX formatting applies to FX markets except options (as DataFormatter does).
        /// </summary>
        public bool FxFormattingEnabled => IsFxMarket && MarketType != MarketType.Option;
        #endregion

        /// <summary>
        /// Get-only and assigned in the symbol constructor, which both constructors pass through,
        /// so it is never null after construction.
        /// </summary>
        public ObservableCollectionEx<DataSeries> Series { get; } 

        #region Constructors
        /// <summary>
        /// Chains with an empty string, so Symbol starts as "" rather than null and Series is still
        /// created.
        /// </summary>
        public Instrument()
        :
        this(string.Empty)
        {
        }

        public Instrument(string instrument)
        {
            Symbol = instrument;

            AmountDefaultValue = 5000m;
            Series = new ObservableCollectionEx<DataSeries>();
        }

        /// <summary>
        /// Creates a default instrument
        /// </summary>
        public static Instrument CreateDefault()
        {
            // Two instruments from CreateDefault compare equal to each other, because both have an
            // empty Symbol.
            return new Instrument
                   {
                       PriceDecimalPlaces = 4,
                       AmountDefaultValue = 5000m
                   };
        }
        #endregion

        #region Object
        /// <summary>
        /// Get the hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only Symbol, which matches Equals: two instruments with the same symbol but
            // different InstrumentId values are equal and hash alike.
            return Symbol.GetHashCode();
        }

        /// <summary>
        /// Equality test
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for both null and non-Instrument arguments, so both cases
            // return false.
            var instrument = obj as Instrument;
            if (instrument == null)
            {
                return false;
            }

            // String == is ordinal and case-sensitive, so "EURUSD" and "eurusd" are unequal.
            return instrument.Symbol == Symbol;
        }

        /// <summary>
        /// String respresention
        /// </summary>
        public override string ToString()
        {
            return Symbol;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a clone of this class instance
        /// </summary>
        public object Clone()
        {
            // The clone starts from the parameterless constructor, so it gets its own empty Series
            // collection. InstrumentId, the flags, MarketType and KnockoutInfo keep their
            // defaults, because CopyTo does not copy them.
            var instrument = new Instrument();
            CopyTo(instrument);
            return instrument;
        }

        /// <summary>
        /// Copies this instrument instance to values of <paramref name="instrument"/> instance
        /// </summary>
        /// <param name="instrument">complex instrument.</param>
        public void CopyTo(Instrument instrument)
        {
            // Copies only these five values; the target's Series, InstrumentId and every other
            // property stay unchanged.
            instrument.Description = Description;
            instrument.MinDistanceRate = MinDistanceRate;
            instrument.PriceDecimalPlaces = PriceDecimalPlaces;
            instrument.AmountDefaultValue = AmountDefaultValue;
            instrument.Symbol= Symbol;
        }
        #endregion
    }
}
