using System;
using System.Globalization;
using System.Threading;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;

namespace IxneDor.Business.Formatting
{
    /// <summary>
    /// Base class for globalization data formatting.
    /// </summary>
    public class DataFormatter : IDataFormatter
    {
        private const int CfdDecimalDigits = 1;
        private const int NonCfdrDecimalDigits = 2;

        /// <summary>
        /// Gets the selected time zone.
        /// </summary>
        /// <value>
        /// The selected time zone.
        /// </value>
        protected virtual TimeZoneInfo SelectedTimeZone
        {
            get { return TimeZoneInfo.Local; }
        }


        /// <summary>
        /// Gets the left wrap symbol.
        /// </summary>
        /// <value>
        /// The left wrap symbol.
        /// </value>
        protected virtual char LeftWrapSymbol
        {
            get { return StringUtil.EmptyChar; }
        }

        /// <summary>
        /// Gets the right wrap symbol.
        /// </summary>
        /// <value>
        /// The right wrap symbol.
        /// </value>
        protected virtual char RightWrapSymbol
        {
            get { return StringUtil.EmptyChar; }
        }

        public static NumberFormatInfo GetNumberFormat(int numberDecimalDigits)
        {
            // Cloned because the culture's own NumberFormatInfo may be read-only; the copy keeps
            // the UI culture's decimal separator, but with the digit count set and no group
            // separator.
            var format = (NumberFormatInfo)Thread.CurrentThread.CurrentUICulture.NumberFormat.Clone();
            format.NumberDecimalDigits = numberDecimalDigits;
            format.NumberGroupSeparator = string.Empty;
            return format;
        }

        /// <summary>
        /// Converts to local time.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public virtual DateTime ConvertToLocalTime(DateTime date)
        {
            // Due to performance issues Gemini returns Unspecified kind :(
            // Try to prevent this by make a copy with correct kind. 
            if (date.Kind == DateTimeKind.Unspecified)
                date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond, DateTimeKind.Utc);

            // Convert from utc always. SelectedTimeZone can return the same time as UTC time.
            // In such case it will not be converted :(
            if (date.Kind == DateTimeKind.Utc)
                date = date.ToLocalTime();


            // Local time is converted again only when the selected zone differs from the
            // machine's, so the base class, whose selected zone is Local, returns the ToLocalTime
            // result unchanged.
            date = TimeZoneInfo.Local.Id == SelectedTimeZone.Id
                ? date
                : TimeZoneInfo.ConvertTimeBySystemTimeZoneId(date, TimeZoneInfo.Local.Id, SelectedTimeZone.Id);
            return date;
        }

        /// <summary>
        /// Converts to utc
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public DateTime ConvertToUtc(DateTime value)
        {
            // The value is read as a time in the selected zone, not in the machine's local zone.
            return TimeZoneInfo.ConvertTimeToUtc(value, SelectedTimeZone);
        }


        /// <summary>
        /// Formats the money.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public string FormatMoney(decimal value)
        {
            // "N" uses the current culture with its group separators and the culture's default
            // decimal digits, so 1234.5 gives "1,234.50" in en-US.
            return value.ToString("N");
        }

        /// <summary>
        /// Formats the amount.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public string FormatAmount(decimal value)
        {
            // "G29" drops trailing zeros from the decimal, so 10.500m gives "10.5" and 3.0m gives
            // "3".
            return value.ToString("G29");
        }

        /// <summary>
        /// Gets the amount format.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <returns></returns>
        public NumberFormatInfo GetAmountFormat(IMarket market)
        {
            // CFD amounts get one decimal digit and all other product types get two, e.g. 12.345
            // shows as "12.3" for a CFD and "12.35" otherwise.
            return GetNumberFormat(market.ProductType == ProductType.Cfd ? CfdDecimalDigits : NonCfdrDecimalDigits);
        }


        /// <summary>
        /// Formats the specified date.
        /// </summary>
        /// <param name="date">The date.</param>
        public string FormatDate(DateTime date)
        {
            return ConvertToLocalTime(date).ToString();
        }

        /// <summary>
        /// Formats the specified date using the date format string.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="dateFormatString">The date format string.</param>
        /// <returns></returns>
        public string FormatDate(DateTime date, string dateFormatString)
        {
            return ConvertToLocalTime(date).ToString(dateFormatString);
        }

        /// <summary>
        /// Formats the specified date followed by the selected time zone name.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="appendTimeZone">Ignored; the time zone is always appended.</param>
        /// <returns></returns>
        public string FormatDate(DateTime date, bool appendTimeZone)
        {
            // The flag is not read, so both values append the selected zone's display name.
            return string.Format("{0} {1}", FormatDate(date), SelectedTimeZone.DisplayName);
        }

        /// <summary>
        /// Formats the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="decimalPlaces">The decimal places.</param>
        /// <param name="wrapLastSymbol">if set to <c>true</c> [wrap last symbol].</param>
        public string FormatPrice(decimal value, int decimalPlaces, bool wrapLastSymbol)
        {
            // "F" plus the place count pads or rounds to exactly that many digits, e.g. 1.2m with
            // 5 places gives "1.20000".
            var result = value.ToString("F" + decimalPlaces);
            // The last digit is wrapped only when it is asked for and the place count is not 2 or
            // 4.
            return wrapLastSymbol && !HasNoLowPart(decimalPlaces) ? WrapLastLatter(result) : result;
        }

        public string FormatPrice(decimal value, IMarket market)
        {
            // With no market, "F" uses the culture's default digit count.
            if (market != null)
                return FormatPrice(value, market.PriceDecimalPlaces, market.FxFormattingEnabled);
            else
                return value.ToString("F");
        }



        /// <summary>
        /// Only exactly 2 or 4 decimal places count as having no extra low digit, so these prices
        /// are never wrapped.
        /// </summary>
        public static bool HasNoLowPart(int decimalPlaces)
        {
            return decimalPlaces == 2 || decimalPlaces == 4;
        }

        public void FillPrice(decimal price, IMarket market, IMarketPriceUpdater priceViewModel)
        {
            var noFxPart = price.ToString("F" + market.PriceDecimalPlaces);
            // fullPart carries the wrapped last digit for display and noFxPart keeps the plain
            // text; both go to the updater.
            var fullPart = market.FxFormattingEnabled && !HasNoLowPart(market.PriceDecimalPlaces) ? WrapLastLatter(noFxPart) : noFxPart;            

            priceViewModel.Update(fullPart, noFxPart);
        }

        /// <summary>
        /// Wraps the last latter.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string WrapLastLatter(string value)
        {
            // With no left wrap symbol set, as in this base class, the text is returned unchanged.
            if (LeftWrapSymbol == StringUtil.EmptyChar)
                return value;

            // Two extra slots make room for the left and right wrap symbols around the last
            // character, e.g. "1.23456" becomes "1.2345" + L + "6" + R.
            var outputArray = new char[value.Length + 2];
            for (var index = 0; index < value.Length; index++)
            {
                // last
                if (index == value.Length - 1)
                {
                    outputArray[index] = LeftWrapSymbol;
                    outputArray[index + 1] = value[index];
                    outputArray[index + 2] = RightWrapSymbol;
                }
                else
                {
                    outputArray[index] = value[index];
                }
            }

            return new string(outputArray);
            
        }
    }
}
