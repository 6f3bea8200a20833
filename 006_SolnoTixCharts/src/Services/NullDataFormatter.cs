/*
 * Implements IDataFormatter without any market- or product-specific logic. Numbers and dates go
 * through plain ToString with the current culture, time conversions return their input unchanged,
 * and FillPrice does nothing.
 */
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using System;
using System.Windows.Controls;
using SolnoTix;

namespace SolnoTix.Charts.Services
{
    class NullDataFormatter : IDataFormatter
    {
        public System.Globalization.NumberFormatInfo GetAmountEditFormat(ProductType marketProductType)
        {
            // A new NumberFormatInfo is culture-independent and writable, whatever product type is
            // passed in.
            return new System.Globalization.NumberFormatInfo();
        }

        public string FormatDate(DateTime date)
        {
            return date.ToString();
        }

        public string FormatDate(DateTime date, bool appendTimeZone)
        {
            return date.ToString();
        }

        public string FormatPrice(decimal value, IMarket market)
        {
            return value.ToString();
        }

        public string FormatChangeValue(decimal value, IMarket market)
        {
            return value.ToString();
        }

        public string FormatPrice(decimal value, int decimalPlaces, bool wrapLastSymbol)
        {
            return value.ToString();
        }

        public string FormatAmount(decimal value)
        {
            return value.ToString();
        }

        public string FormatDate(DateTime date, string dateFormat)
        {
            return date.ToString(dateFormat);
        }

        public string FormatDateWithoutTime(DateTime date)
        {
            // "d" is the current culture's short date pattern, so the time part is dropped.
            return date.ToString("d");
        }

        public DateTime ConvertToLocalTime(DateTime date)
        {
            // Returns the same value with its Kind unchanged, and ConvertToUtc behaves the same
            // way.
            return date;
        }

        public DateTime ConvertToUtc(DateTime value)
        {
            return value;
        }

        public string FormatMoney(decimal value)
        {
            return value.ToString();
        }

        public void FillPrice(decimal price, IMarket market, IMarketPriceUpdater priceViewModel)
        {
            return;
        }

        public string GetAmountDisplayFormatString(ProductType marketProductType)
        {
            // "#.#" keeps at most one decimal digit, so 12.34 formats as 12.3. The product type is
            // not consulted.
            return "#.#";
        }

        public string GetAmountEditFormatString(ProductType marketProductType)
        {
            return "#.#";
        }
    }
}
