/*
 * Holds one side of a market's tradable price, chosen by the OrderDirection given at construction,
 * and prepares it for display. Init must run before Price is set, because it supplies the
 * formatter and market that the Price setter and the part splitting use. Setting a new Price
 * records whether it rose and passes the view model itself to the formatter's FillPrice.
 * GetPriceParts splits the price into high, middle and low strings and caches them until Version
 * changes. Knockout markets get a computed knockout price and have their sell side marked
 * disabled.
 */
namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    using System;

    using IxneDor.Helpers;
    using SolnoTix;
    using SolnoTix.Enums;
    using SolnoTix.Interfaces;
    using GALVENO.UI.ViewModels;
    
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Events;

    /// <summary>
    /// Represents price for trading
    /// </summary>
    public class PriceViewModel : ViewModelBase, IMarketPriceUpdater
    {
        private IDataFormatter _dataFormatter;
        private IMarket _market;
        private string _highPart, _middlePart, _lowPart;
        /// <summary>
        /// Version at which the cached parts were built; both counters start at 0, so until Version
        /// is changed GetPriceParts returns nulls without computing anything.
        /// </summary>
        private int _partVersion;
        private decimal _price;
        private int _version;
        private MarketStatusSummary _marketStatus = MarketStatusSummary.Unknown;

        /// <summary>
        /// Price value
        /// </summary>
        public decimal Price
        {
            get
            {
                return this._price;
            }

            set
            {
                // An unchanged price returns early, so IsMovedUp keeps the last direction; e.g.
                // 1.2345 then 1.2350 sets it true, and 1.2350 again leaves it true.
                if (value == this._price)
                {
                    return;
                }

                this.IsMovedUp = value > this._price;

                this._price = value;
                // Setting Price does not change Version, so cached parts refresh only when a
                // caller bumps Version.
                this.UpdatePriceFormat();
            }
        }

        public int Version
        {
            get
            {
                return this._version;
            }

            set
            {
                this.Set(ref this._version, value);
            }
        }

        public string PriceValue { get; protected set; }

        public string PriceValueNoWrap { get; protected set; }

        /// <summary>
        /// Indicates whether price moved up
        /// </summary>
        public bool IsMovedUp { get; internal set; }

        public bool FxFormattingEnabled { get; private set; }

        public MarketStatusSummary MarketStatus
        {
            get
            {
                return this._marketStatus;
            }

            set
            {
                // When Set reports a change, the derived IsMarketStatusClosed is announced as
                // well.
                if (this.Set(ref this._marketStatus, value))
                {
                    this.OnPropertyChanged(nameof(IsMarketStatusClosed));
                }
            }
        }

        public bool IsMarketStatusClosed
        {
            get
            {
                return this._marketStatus == MarketStatusSummary.Closed;
            }
        }

        public OrderDirection OrderDirection { get; }

        public bool IsDisabledPrice { get; private set; }

        public decimal? KnockoutLevel { get; set; }

        /// <summary>
        /// Creates ViewModel instance
        /// </summary>
        /// <param name="direction">Price direction</param>
        public PriceViewModel(OrderDirection direction)
        {
            this.OrderDirection = direction;
        }

        /// <summary>
        /// Initializes instance by market and datamanager
        /// </summary>
        /// <param name="dataFormatter">IDataFormatter that is used for formatting</param>
        /// <param name="market">market that is used for formatting</param>
        public void Init(IDataFormatter dataFormatter, ApiMarketInformationDTO market)
        {
            if (null == dataFormatter)
            {
                // Only the formatter is checked here; a null market throws NullReferenceException
                // when its FxFormattingEnabled is read.
                throw new ArgumentNullException("dataFormatter");
            }

            this.FxFormattingEnabled = market.FxFormattingEnabled;
            this._dataFormatter = dataFormatter;
            this._market = market;

            // Knockout markets disable the sell side only.
            this.IsDisabledPrice = this._market.IsKnockout && this.OrderDirection == OrderDirection.Sell;
        }

        /// <summary>
        /// Returns price parts
        /// </summary>
        /// <param name="low">Low part of price</param>
        /// <param name="middle">Middle part of price</param>
        /// <param name="high">High part of price</param>
        public void GetPriceParts(out string low, out string middle, out string high)
        {
            if (this._partVersion != this.Version)
            {
                this.FillPriceParts();
                this._partVersion = this.Version;
            }

            low = this._lowPart;
            middle = this._middlePart;
            high = this._highPart;
        }

        public string GetKnockoutPrice()
        {
            // With no knockout level there is no knockout price, so null is returned.
            if (!this.KnockoutLevel.HasValue)
            {
                return null;
            }

            var knockoutPrice = Calculator.ComputeKnockoutPrice(this._market, this.KnockoutLevel.Value, this.Price);

            return this._market.FormattedKnockoutPrice(knockoutPrice);
        }

        private void FillPriceParts()
        {
            this._lowPart = this._middlePart = this._highPart = null;

            // The standard "F" format with PriceDecimalPlaces yields exactly that many decimals,
            // so the splitting below works on fixed character positions.
            var roundedPrice = this.Price.TruncateDecimals(this._market.PriceDecimalPlaces);

            var main = roundedPrice.ToString("F" + this._market.PriceDecimalPlaces);

            // For place counts where HasNoLowPart holds, the last two characters form the middle
            // part, the rest the high part, and the low part is empty.
            if (DataFormatter.HasNoLowPart(this._market.PriceDecimalPlaces))
            {
                this._lowPart = string.Empty;
                this._middlePart = main.Substring(main.Length - 2);
                this._highPart = main.Substring(0, main.Length - 2);

                return;
            }

            // With more than 2 places, or 0, the last character is the low part, the two before it
            // the middle part and the rest the high part; e.g. "1234" gives high "1", middle "23",
            // low "4", "12" gives no high part, and "1" gives only a low part.
            if (this._market.PriceDecimalPlaces > 2 || this._market.PriceDecimalPlaces == 0)
            {
                this._lowPart = main.Substring(main.Length - 1);
                if (main.Length > 2)
                {
                    this._middlePart = main.Substring(main.Length - 3, 2);
                    this._highPart = main.Substring(0, main.Length - 3);
                }
                else if (main.Length == 2)
                {
                    this._middlePart = main.Substring(0, 1);
                }
            }
            else if (this._market.PriceDecimalPlaces == 1)
            {
                // With one place, the last two characters (separator and digit) form the low part;
                // e.g. "123.4" gives high "1", middle "23", low ".4", and "5.0" gives middle "5"
                // with no high part.
                this._lowPart = main.Substring(main.Length - 2);
                if (main.Length > 3)
                {
                    this._middlePart = main.Substring(main.Length - 4, 2);
                    this._highPart = main.Substring(0, main.Length - 4);
                }
                else
                {
                    this._middlePart = main.Substring(0, main.Length - 2);
                }
            }
            else
            {
                // Any other place count that reaches here, such as 2 when HasNoLowPart is false
                // for it, throws.
                throw new ArgumentException(string.Format("decimalPlaces HAS INVALID value {0}", this._market.PriceDecimalPlaces), "decimalPlaces");
            }
        }

        public void UpdatePriceFormat()
        {
            this._dataFormatter.FillPrice(this.Price, this._market, this);
        }

        public void Update(string priceValue, string priceValueNoWrap)
        {
            // These are plain auto-property assignments, so no change notification is raised here.
            this.PriceValue = priceValue;
            this.PriceValueNoWrap = priceValueNoWrap;
        }
    }
}
