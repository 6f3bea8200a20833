using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using GALVENO.Services.Localization;
using SolnoTix.Enums;
using SolnoTix.Interfaces;

namespace SolnoTix
{
    /// <summary>
    /// Data formatter.
    /// </summary>
    public class DataFormatter : IDataFormatter
    {
        /// <summary>
        /// CFD amounts use one decimal digit and others two, in both edit and display formats.
        /// </summary>
        private const int CfdDecimalDigits = 1;
        private const int NonCfdDecimalDigits = 2;
        private const string CfdAmountDisplayFormatString = "#,0.#";
        private const string NonCfdAmountDisplayFormatString = "#,0.00";
        private const string CfdAmountEditFormatString = "#,0.0";
        private const string NonCfdAmountEditFormatString = "#,0.00";
        /// <summary>
        /// Shows up to 30 decimals, so any decimal scale prints in full without trailing zeros.
        /// </summary>
        public const string DefaultFormatAmount = "#,0.##############################";

        #region Instance Variables
        private readonly ILocalizationService _localizationService;
        #endregion

        #region Properties

        /// <summary>
        /// Current number format (instance level support).
        /// </summary>
        private NumberFormatInfo CurrentNumberFormat
        {
            get
            {
                return _localizationService.CurrentLanguage.Culture.NumberFormat;
            }
        }

        /// <summary>
        /// Shows the Timezone selected by the user on "Settings"
        /// </summary>
        protected virtual TimeZoneInfo SelectedTimeZone
        {
            get
            {
                // Defaults to the machine time zone; subclasses return the user's choice.
                return TimeZoneInfo.Local;
            }
        }

        protected virtual char LeftWrapSymbol
        {
            get
            {
                // A null char means no wrapping; WrapLastLatter checks only the left symbol.
                return '\0';
            }
        }

        protected virtual char RightWrapSymbol
        {
            get
            {
                return '\0';
            }
        }

        public char LeftDataFormatterWrapSymbol
        {
            get
            {
                return LeftWrapSymbol;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates the DataFormatter instance.
        /// </summary>
        public DataFormatter(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns a number format that is based on the curren thread number format but has a new number of decimal digits.
        /// </summary>
        /// <param name="numberDecimalDigits">New number of decimal digits.</param>
        /// <returns>Number format with the new number of decimal digits.</returns>
        public static NumberFormatInfo GetNumberFormat(int numberDecimalDigits)
        {
            // The thread's UI culture format is cloned, so the shared culture object is left as
            // is.
            return SetNumberDecimalDigits(Thread.CurrentThread.CurrentUICulture.NumberFormat, numberDecimalDigits);
        }

        /// <summary>
		/// Gets the formatted date without time.
		/// </summary>
		/// <param name="date">Date to format</param>
		/// <returns>String containing the formatted date without time.</returns>
		public string FormatDateWithoutTime(DateTime date)
        {
            return date.ToString("d");
        }

        /// <summary>
        /// Convert the datetime to user selected timezone.
        /// </summary>
        /// <param name="date">DateTime value to convert to user selected timezone.</param>
        public virtual DateTime ConvertToLocalTime(DateTime date)
        {
            if (date.Kind == DateTimeKind.Unspecified)
            {
                // Unspecified dates are taken as UTC before conversion.
                date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond, DateTimeKind.Utc);
            }

            if (date.Kind == DateTimeKind.Utc)
            {
                date = date.ToLocalTime();
            }

            // Skips conversion when the selected zone equals the local one; otherwise local time
            // is converted by system zone id.
            date = TimeZoneInfo.Local.Id == this.SelectedTimeZone.Id ? date : TimeZoneInfo.ConvertTimeBySystemTimeZoneId(date, TimeZoneInfo.Local.Id, this.SelectedTimeZone.Id);

            return date;
        }

        /// <summary>
        /// Gets the UTC date value.
        /// </summary>
        /// <param name="value">value(DateTime) for getting UTC date value.</param>
        public DateTime ConvertToUtc(DateTime value)
        {
            // Input is read in the selected zone, not the local one; a Local-kind value in another
            // zone throws ArgumentException.
            return TimeZoneInfo.ConvertTimeToUtc(value, this.SelectedTimeZone);
        }
        /// <summary>
		/// Gets the formatted money value.
		/// </summary>
		/// <param name="value">Money value to format.</param>
		/// <returns>String containing the formatted money value.</returns>
        public string FormatMoney(decimal value)
        {
            return value.ToString("N");
        }

        /// <summary>
		/// Gets the formatted date time.
		/// </summary>
		/// <param name="date">Date time to format.</param>
		/// <returns>String containing the formatted date time.</returns>
		public string FormatDate(DateTime date)
        {
            return ConvertToLocalTime(date).ToString();
        }

        /// <summary>
        /// Format a date with a given format.
        /// </summary>
        /// <param name="date">Date time to format.</param>
        /// <returns>String containing the formatted date time.</returns>
        public string FormatDate(DateTime date, string dateFormat)
        {
            return ConvertToLocalTime(date).ToString(dateFormat);
        }

        /// <summary>
        /// Format a date with additional details.
        /// </summary>
        /// <param name="date">Date time to format.</param>
        /// <param name="appendTimeZone">True, if the date is to be appended with time zone</param>
        /// <returns>String containing the formatted date time.</returns>
        public string FormatDate(DateTime date, bool appendTimeZone)
        {
            if (!appendTimeZone)
                return FormatDate(date);

            return FormatDate(date) + " " + this.SelectedTimeZone.DisplayName;
        }

        /// <summary>
        /// Gets the formatted change value.
        /// </summary>
        /// <param name="value">Price value to format.</param>
        /// <param name="market">Market using the price.</param>
        /// <returns>String containing the formatted change value.</returns>
        public string FormatChangeValue(decimal value, IMarket market)
        {
            if (market != null && market.IsSpotFxMarket)
            {
                if (market.TrailingStopConversionFactor != null)
                {
                    // Spot FX changes are divided by the trailing-stop conversion factor; "#"
                    // digits drop trailing zeros up to the market's price decimals.
                    var formatString = "0." + String.Concat(Enumerable.Repeat("#", market.PriceDecimalPlaces));

                    var localisdePrice =  value / market.TrailingStopConversionFactor;

                    return FormatPrice(localisdePrice ?? 0, formatString, market.PriceDecimalPlaces, market.FxFormattingEnabled);
                }
            }

            if (market != null && market.IsFxJpyMarket)
            {
                var formatString = "0." + String.Concat(Enumerable.Repeat("#", market.PriceDecimalPlaces));

                // JPY changes are shown divided by 100.
                var localisdePrice = (value / 100.0m);

                return FormatPrice(localisdePrice, formatString, market.PriceDecimalPlaces, market.FxFormattingEnabled);
            }
            
            return FormatPrice(value, market);
        }

        /// <summary>
        /// Gets the formatted price value.
        /// </summary>
        /// <param name="value">Price value to format.</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        /// <param name="wrapLastSymbol">true to wrap last symbol, false otherwise.</param>
        /// <returns>String containing the formatted price value.</returns>
        public string FormatPrice(decimal value, int decimalPlaces, bool wrapLastSymbol)
        {
            var formattedPrice = value.ToString("N", GetNumberFormat(decimalPlaces));

            // Two or four decimal places have no fractional pip digit, so nothing is wrapped.
            if (wrapLastSymbol && !HasNoLowPart(decimalPlaces))
            {
                return WrapLastLatter(formattedPrice);
            }

            return formattedPrice;
        }

        private string FormatPrice(decimal value, string formatString, int decimalPlaces, bool wrapLastSymbol)
        {
            // No culture is passed, so separators come from the current thread culture.
            var formattedPrice = value.ToString(formatString);

            if (wrapLastSymbol && !HasNoLowPart(decimalPlaces))
            {
                return WrapLastLatter(formattedPrice);
            }

            return formattedPrice;
        }

        /// <summary>
        /// Gets the formatted price value.
        /// </summary>
        /// <param name="value">Price value to format.</param>
        /// <param name="market">Market using the price.</param>
        /// <returns>String containing the formatted price value.</returns>
        public string FormatPrice(decimal value, IMarket market)
        {
            string formattedPrice;

            // Without a market, two-decimal "N" format is used.
            if (market == null)
            {
                formattedPrice = value.ToString("N", GetNumberFormat(NonCfdDecimalDigits));
            }
            else if (market != null && market.IsFxMarket && market.MarketType != MarketType.Option)
            {
                var formatString = "0." + string.Concat(Enumerable.Repeat("#", market.PriceDecimalPlaces));
                
                formattedPrice = FormatPrice(value, formatString, market.PriceDecimalPlaces, market.FxFormattingEnabled);
            }
            else
            {
                formattedPrice = this.FormatPrice(value, market.PriceDecimalPlaces, market.FxFormattingEnabled);
            }

            return formattedPrice;
        }

        public static bool HasNoLowPart(int decimalPlaces)
        {
            return decimalPlaces == 2 || decimalPlaces == 4;
        }

        /// <summary>
        /// Gets the formatted price value.
        /// </summary>
        /// <param name="price">Price value to format.</param>
        /// <param name="market">Market using the price.</param>
        public void FillPrice(decimal price, IMarket market, IMarketPriceUpdater priceViewModel)
        {
            // The unwrapped string is passed too, for read-only display.
            string readOnlyPrice = price.ToString("N", GetNumberFormat(market.PriceDecimalPlaces));
            string currPrice;
            
            if (market.FxFormattingEnabled && !HasNoLowPart(market.PriceDecimalPlaces))
            {
                currPrice = WrapLastLatter(readOnlyPrice);
            }
            else
            {
                currPrice = readOnlyPrice;
            }
            priceViewModel.Update(currPrice, readOnlyPrice);
        }

        /// <summary>
        /// Gets the formatted amount value.
        /// </summary>
        /// <param name="value">Amount value to format.</param>
        /// <returns>String containing the formatted amount value.</returns>
        public string FormatAmount(decimal value)
        {
            return value.ToString(DefaultFormatAmount, CurrentNumberFormat);
        }

        /// <summary>
        /// Returns the number format for amounts for the specified product market type.
        /// </summary>
        /// <param name="marketProductType">Product type of the market where the amount is going to be edited in.</param>
        /// <returns>Number format to edit the amount.</returns>
        public NumberFormatInfo GetAmountEditFormat(ProductType marketProductType)
        {
            var numberDecimalDigits = marketProductType == ProductType.ContractForDifference ? CfdDecimalDigits : NonCfdDecimalDigits;

            return SetNumberDecimalDigits(CurrentNumberFormat, numberDecimalDigits);
        }

        /// <summary>
        /// Gets the amount display format specifier for the specified product market type.
        /// </summary>
        /// <param name="marketProductType">Product type of the market where the amount is going to be displayed in.</param>
        /// <returns>Format specifier for displaying the amount.</returns>
        public string GetAmountDisplayFormatString(ProductType marketProductType)
        {
            return marketProductType == ProductType.ContractForDifference ? CfdAmountDisplayFormatString : NonCfdAmountDisplayFormatString;
        }

        /// <summary>
        /// Gets the amount display format specifier for the specified product market type.
        /// </summary>
        /// <param name="marketProductType">Product type of the market where the amount is going to be edited in.</param>
        /// <returns>Format specifier for edit the amount.</returns>
        public string GetAmountEditFormatString(ProductType marketProductType)
        {
            return marketProductType == ProductType.ContractForDifference ? CfdAmountEditFormatString : NonCfdAmountEditFormatString;
        }

        #endregion

        #region Private methods
        private static NumberFormatInfo SetNumberDecimalDigits(NumberFormatInfo numberFormat, int numberDecimalDigits)
        {
            NumberFormatInfo cloneFormat = (NumberFormatInfo)numberFormat.Clone();
            cloneFormat.NumberDecimalDigits = numberDecimalDigits;

            return cloneFormat;
        }

        private string WrapLastLatter(string value)
        {
            // Wrapping is off when no left symbol is set.
            if (this.LeftWrapSymbol == default(char))
                return value;

            // Two extra slots hold the symbols around the last character; an empty input gives a
            // two-char string of nulls.
            var newValueArray = new char[value.Length + 2];

            for (int i = 0; i < value.Length; i++)
            {
                if (i == value.Length - 1)
                {
                    newValueArray[i] = LeftWrapSymbol;
                    newValueArray[i + 1] = value[i];
                    newValueArray[i + 2] = RightWrapSymbol;
                }
                else
                {
                    newValueArray[i] = value[i];
                }
            }

            return new string(newValueArray);
        }

        #endregion
    }
}
