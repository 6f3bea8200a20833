using System;
using ApiTsep = SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO;
using ApiMarket = SolnoTix.Services.DataObjects.ApiMarketInformationDTO;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Core;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using IxneDor.Helpers;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Represents the Market model for view.
    /// </summary>
    /// <seealso cref="IxneDor.Core.ObjectBase" />
    /// <seealso cref="SolnoTix.Interfaces.ITick" />
    /// <seealso cref="SolnoTix.Interfaces.IDatePoint" />
    public sealed class MarketPrice : ObjectBase, ITick, IMarketPrice
    {
        /// <summary>
        /// The decimal places.
        /// </summary>
        private int DecimalPlaces
        {
            get { return _market.PriceDecimalPlaces; }
        }

        #region ITick Implementation

        /// <summary>
        /// Gets the tick date.
        /// </summary>
        public DateTime TickDate { get; private set; }

        /// <summary>
        /// Gets the bid price.
        /// </summary>
        public decimal Bid
        {
            get { return BidModel.Price; }
            set { BidModel.Price = value; }
        }

        /// <summary>
        /// Gets the ask price.
        /// </summary>
        public decimal Offer
        {
            get { return OfferModel.Price; }
            set { OfferModel.Price = value; }
        }

        /// <summary>
        /// The version of price update.
        /// </summary>
        private int _version;

        /// <summary>
        /// Gets the version for update and refresh binded data.
        /// </summary>
        public int Version
        {
            get { return _version; }
            private set
            {
                Set(ref _version, value);

                // Both price models share the tick version so their bindings refresh together with
                // this instance.
                OfferModel.Version =
                    BidModel.Version = _version;
            }
        }

        #endregion ITick Implementation

        /// <summary>
        /// Gets the mid value.
        /// </summary>
        public decimal Mid { get; private set; }

        /// <summary>
        /// Gets the ask value
        /// </summary>
        public decimal Ask => Offer;

        /// <summary>
        /// The data formatter.
        /// </summary>
        private IDataFormatter _dataFormatter;

        /// <summary>
        /// The Market.
        /// </summary>
        private ApiMarket _market;

        /// <summary>
        /// Gets the tick date time from formatter.
        /// </summary>
        public string TickDateValue
        {
            get { return _dataFormatter.FormatDate(TickDate, "T"); }
        }

        /// <summary>
        /// Gets the high price.
        /// </summary>
        public decimal High { get; private set; }

        /// <summary>
        /// Gets the formatted high price with correct precision.
        /// </summary>
        public string HighValue
        {
            get { return _dataFormatter.FormatPrice(High, _market); }
        }

        /// <summary>
        /// Gets the low price.
        /// </summary>
        public decimal Low { get; private set; }

        /// <summary>
        /// Gets the formatted low price with correct precision.
        /// </summary>
        public string LowValue
        {
            get { return _dataFormatter.FormatPrice(Low, _market); }
        }

        /// <summary>
        /// Gets the spread.
        /// </summary>
        public decimal Spread { get; private set; }

        /// <summary>
        /// Gets the formatted spread with correct precision.
        /// </summary>
        public string SpreadValue
        {
            get { return FormatSpreadValue(Spread); }
        }

        /// <summary>
        /// Gets the delta.
        /// </summary>
        public decimal? Delta { get; private set; }

        /// <summary>
        /// Gets the formatted delta with correct precision.
        /// </summary>
        public string DeltaValue
        {
            get
            {
                return Delta.HasValue
                    ? _dataFormatter.FormatPrice(Delta.Value, _market)
                    : null;
            }
        }

        /// <summary>
        /// Gets the change.
        /// </summary>
        public decimal? Change { get; private set; }

        /// <summary>
        /// Gets the formatted change with correct precision.
        /// </summary>
        public string ChangeValue
        {
            get
            {
                return Change.HasValue
                    ? _dataFormatter.FormatChangeValue(Change.Value, _market)
                    : null;
            }
        }

        /// <summary>
        /// Gets the implied volatility.
        /// </summary>
        public decimal? Volatility { get; private set; }

        /// <summary>
        /// Gets the formatted implied volatility.
        /// </summary>
        public string VolatilityValue
        {
            // Volatility arrives as a percentage number; dividing by 100 suits the P2 format, so
            // 25 shows as 25.00 % in the current culture.
            get { return Volatility.HasValue ? string.Format("{0:P2}", Volatility.Value / 100) : null; }
        }

        /// <summary>
        /// Gets the bid price model.
        /// </summary>
        public PriceViewModel BidModel { get; private set; }

        /// <summary>
        /// Gets the offer price model.
        /// </summary>
        public PriceViewModel OfferModel { get; private set; }

        /// <summary>
        /// The change percentage.
        /// </summary>
        public decimal? ChangePercentage { get; private set; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        DateTime IDatePoint.Date => TickDate;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarketPrice" /> class.
        /// </summary>
        public MarketPrice()
        {
            BidModel = new PriceViewModel(OrderDirection.Sell);
            OfferModel = new PriceViewModel(OrderDirection.Buy);
        }

        /// <summary>
        /// Gets the price by type.
        /// </summary>
        /// <param name="priceType">Type of the price.</param>
        /// <returns>Decimal price.</returns>
        public decimal GetPrice(PriceType priceType)
        {
            switch (priceType)
            {
                // Ask maps to the ask, Bid to the bid, and every other price type to the mid; the
                // default label placed between them still only catches unmatched values.
                case PriceType.Ask: return Ask;
                default: return Mid;
                case PriceType.Bid: return Bid;
            }
        }

        /// <summary>
        /// Initializes the specified formatter
        /// </summary>
        /// <param name="formatter">The formatter.</param>
        /// <param name="market">The Market.</param>
        public void Initialize(IDataFormatter formatter, ApiMarket market)
        {
            _dataFormatter = formatter;
            _market = market;

            // Formatter and market are stored even when the market is null, but then the price
            // models are left uninitialised.
            if (market == null)
            {
                return;
            }

            BidModel.Init(formatter, market);
            // Reassigning the current price after Init lets the model apply the market's
            // formatting to the value it already holds.
            BidModel.Price = Bid;

            OfferModel.Init(formatter, market);
            OfferModel.Price = Offer;
            
            // CFD markets show delta and volatility instead of change; other markets clear delta
            // and volatility instead.
            if (_market.MarketType == MarketType.Ordinary)
            {
                Change = null;
                ChangePercentage = null; 
                return;
            }
            
            Delta = null;
            Volatility = null;

            // Update check value upon initialization
            SetChangePercentage();
        }

        /// <summary>
        /// Updates the specified price.
        /// </summary>
        /// <param name="price">The price.</param>
        public void Update(ApiTsep price)
        {
            Bid = price.Bid;
            Offer = price.Offer;
            TickDate = price.TickDate;

            High = price.High;
            Low = price.Low;
            Mid = price.Price;

            // Update reads the market without a null check, so Initialize must have been given a
            // market first.
            if (_market.MarketType == MarketType.Ordinary)
            {
                Delta = price.Delta;
                Volatility = price.ImpliedVolatility;
            }
            else
            {
                if (_market.IsFxMarket && _market.BetPer != null)
                {
                    // For FX markets with a BetPer the displayed change is scaled by it, but the
                    // percentage uses the raw change against the mid.
                    Change = price.Change / _market.BetPer;
                    SetFxChangePercentage(price.Change);
                }
                else
                {
                    Change = price.Change;
                    SetChangePercentage();
                }
            }

            var spread = _market.GetSpread(this);
            // FX spreads are converted to pips using the market's price decimal places; other
            // markets keep the price difference.
            Spread = _market.IsFxMarket
                ? spread.ToPips(DecimalPlaces)
                : spread;

            OfferModel.MarketStatus = price.StatusSummary;
            BidModel.MarketStatus = price.StatusSummary;
            // Bumping the version last signals bindings once every field of this tick is in place.
            Version++;
        }

        /// <summary>
        /// Called when global settings (Pips enabled) were changed.
        /// </summary>
        public void OnGlobalSettingsChange()
        {
            if (_market.FxFormattingEnabled)
            {
                OfferModel.UpdatePriceFormat();
                BidModel.UpdatePriceFormat();
            }

            // The version is bumped even for non-FX-formatted markets so all bound values
            // re-render.
            Version++;
        }

        /// <summary>
        /// Sets the change percentage.
        /// </summary>
        private void SetChangePercentage()
        {
            // Previous close is derived as mid minus change; example: mid 105, change 5 gives 100
            // and 0.05. A zero close or null change gives null.
            decimal? prevClose = Mid - Change;
            ChangePercentage = prevClose == 0 ? null : Change / prevClose;
        }

        /// <summary>
        /// Sets the change percentage for FX markets.
        /// </summary>
        /// <param name="change">The change value.</param>
        private void SetFxChangePercentage(decimal? change)
        {
            decimal? prevClose = Mid - change;
            ChangePercentage = prevClose == 0 ? null : change / prevClose;
        }

        /// <summary>
        /// Formats the correctly the spread value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Formatted string.</returns>
        private string FormatSpreadValue(decimal value)
        {
            if (!_market.IsFxMarket)
            {
                // Non-FX spreads are formatted as prices; FX spreads are already in pips and are
                // formatted as such.
                return _dataFormatter.FormatPrice(value, _market);
            }

            // ReSharper disable once ExceptionNotDocumented
            return value.FormatPips(DecimalPlaces);
        }
    }
}
