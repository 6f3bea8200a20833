/*
 * Holds one market's streaming price for display and splits it into high, middle and low text
 * parts. Setting Price records whether the price rose and asks the data formatter to write
 * formatted strings back through Update, so Init must be called first with the formatter and the
 * market. GetPriceParts rebuilds the split parts only when Version differs from the version they
 * were last built for, so callers bump Version after a price change to get fresh parts.
 */
using System;
using System.Linq.Expressions;
using IxneDor.Business.Formatting;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Represents current view model of generic price.
    /// </summary>
    public class PriceViewModel : ViewModelBase, IMarketPriceUpdater
    {
        #region Property Names

        private static readonly string MarketStatusPropertyName =
           PropertyName.For<PriceViewModel>(p => p.MarketStatus);

        private static readonly string IsMarketStatusClosedPropertyName =
            PropertyName.For<PriceViewModel>(p => p.IsMarketStatusClosed);

        #endregion

        #region Private Fields

        private IDataFormatter _dataFormatter;
        private IMarket _market;
        private string _highPart;
        private string _middlePart;
        private string _lowPart;
        /// <summary>
        /// This is the version the cached parts were built for. It and Version both start at 0, so
        /// the parts stay null until Version first changes.
        /// </summary>
        private int _partVersion;
        private decimal _price;
        private MarketStatusSummary _marketStatus = MarketStatusSummary.Unknown;

        #endregion

        #region Public properties

        /// <summary>
        /// This interface gets the price.
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set
            {
                // An unchanged price returns early, leaving IsMovedUp and the formatted strings as
                // they were.
                if (value == _price)
                {
                    return;
                }

                // The comparison runs before the assignment: going from 1.2 to 1.3 sets true and
                // from 1.3 to 1.2 sets false. The first price above the initial 0 counts as up.
                IsMovedUp = value > _price;

                _price = value;
                UpdatePriceFormat();
            }
        }
		
		#region Version
		
		private static readonly string VersionPropertyName =
			PropertyName.For<PriceViewModel>(p => p.Version);

        private int _version;

        /// <summary>
        /// The price version used to refresh the cached price parts.
        /// </summary>
        public int Version
        {
            get { return _version; }
            set
            {
                Set(ref _version, value, VersionPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Gets the price string.
        /// </summary>
        /// <value>The price string.</value>
        public string PriceValue { get; protected set; }

        /// <summary>
        /// Gets the price string value.
        /// </summary>
        /// <value>The price string value.</value>
        public string PriceValueNoWrap { get; protected set; }

        /// <summary>
        /// This interface gets whether the price is moved above or below the previous value.
        /// </summary>
        public bool IsMovedUp { get; internal set; }

        /// <summary>
        /// This interface gets whether the FX formatting is enabled for this model
        /// </summary>
        public bool FxFormattingEnabled { get; private set; }

        /// <summary>
        /// Gets or sets this view's current market status
        /// </summary>
        /// <value>The market status.</value>
        public MarketStatusSummary MarketStatus
        {
            get { return _marketStatus; }
            // Changing the status raises notifications for both names, since IsMarketStatusClosed
            // is derived from it.
            set { Set(ref _marketStatus, value, MarketStatusPropertyName, IsMarketStatusClosedPropertyName); }
        }

        public bool IsMarketStatusClosed
        {
            get { return _marketStatus == MarketStatusSummary.Closed; }
        }

        #endregion

        #region Methods

        public void Init(IDataFormatter dataFormatter, ApiMarketInformationDTO market)
        {
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }

            FxFormattingEnabled = market.FxFormattingEnabled;
            _dataFormatter = dataFormatter;
            _market = market;
        }

        public void GetPriceParts(out string low, out string middle, out string high)
        {
            if (_partVersion != Version)
            {
                FillPriceParts();
                _partVersion = Version;
            }

            low = _lowPart;
            middle = _middlePart;
            high = _highPart;
        }

        public void UpdatePriceFormat()
        {
            _dataFormatter.FillPrice(Price, _market, this);
        }

        public void Update(string priceValue, string priceValueNoWrap)
        {
            PriceValue = priceValue;
            PriceValueNoWrap = priceValueNoWrap;
        }

        private void FillPriceParts()
        {
            _middlePart = _highPart = _lowPart = null;
            // The price is truncated, not rounded, to the market's decimal places, then
            // fixed-point formatted, so 1.234567 at 5 places becomes "1.23456".
            var priceStr = DecimalHelper.TruncateDecimals(Price, _market.PriceDecimalPlaces).ToString("F" + _market.PriceDecimalPlaces);

            // When this helper reports no low part for the places, the last two characters form
            // the middle and the rest the high part; for example, "105.25" gives high "105." and
            // middle "25".
            if (DataFormatter.HasNoLowPart(_market.PriceDecimalPlaces))
            {
                _lowPart = string.Empty;
                _middlePart = priceStr.Substring(priceStr.Length - 2);
                _highPart = priceStr.Substring(0, priceStr.Length - 2);
                return;
            }

            // The last character is the low part and the two before it are the middle: "1.23456"
            // gives high "1.234", middle "45" and low "6". With 0 places, "42" gives middle "4"
            // and low "2" with high left null, and a one-digit price sets only low.
            if (_market.PriceDecimalPlaces > 2 || _market.PriceDecimalPlaces == 0)
            {
                _lowPart = priceStr.Substring(priceStr.Length - 1);
                if (priceStr.Length > 2)
                {
                    _middlePart = priceStr.Substring(priceStr.Length - 3, 2);
                    _highPart = priceStr.Substring(0, priceStr.Length - 3);
                }
                else if (priceStr.Length == 2)
                {
                    _middlePart = priceStr.Substring(0, 1);
                }
                return;
            }

            // With one place, the low part is the last two characters, including the point:
            // "1234.5" gives high "12", middle "34" and low ".5", while "9.5" gives middle "9" and
            // no high part.
            if (_market.PriceDecimalPlaces == 1)
            {
                _lowPart = priceStr.Substring(priceStr.Length - 2);
                if (priceStr.Length > 3)
                {
                    _middlePart = priceStr.Substring(priceStr.Length - 4, 2);
                    _highPart = priceStr.Substring(0, priceStr.Length - 4);
                }
                else
                {
                    _middlePart = priceStr.Substring(0, priceStr.Length - 2);
                }
                return;
            }

            // Any other count that reaches here, such as 2 or a negative value, throws.
            throw new ArgumentException(string.Format("decimalPlaces HAS INVALID value {0}", _market.PriceDecimalPlaces), "decimalPlaces");
        }

        #endregion
    }
}
