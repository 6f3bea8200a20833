namespace SolnoTix.Interfaces
{
    using System;
    using System.Globalization;
    using SolnoTix.Enums;

    /// <summary>
    /// Provides methods for converting raw data into properly formatted strings.
    /// </summary>
    public interface IDataFormatter
    {
        /// <summary>
        /// Gets the expected number format for an amount-edit control for the given product.
        /// </summary>
        /// <param name="marketProductType">Product type of the target market.</param>
        NumberFormatInfo GetAmountEditFormat(ProductType marketProductType);

        /// <summary>
        /// Returns the formatted date.
        /// </summary>
        /// <param name="date">
        /// The date.
        /// </param>
        string FormatDate(DateTime date);

        /// <summary>
        /// Returns the formatted date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="appendTimeZone">Indicates whether to append the time zone.</param>
        string FormatDate(DateTime date, bool appendTimeZone);

        /// <summary>
        /// Returns formatted price.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="market">
        /// The market.
        /// </param>
        string FormatPrice(decimal value, IMarket market);

        /// <summary>
        /// Returns formatted price change
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="market">The market.</param>
        string FormatChangeValue(decimal value, IMarket market);

        /// <summary>
        /// Returns formatted price.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="decimalPlaces">
        /// A decimal places.
        /// </param>
        /// <param name="wrapLastSymbol">
        /// Indicates whether to wrap the last symbol in the span tag.
        /// </param>
        string FormatPrice(decimal value, int decimalPlaces, bool wrapLastSymbol);

        /// <summary>
        /// Returns formatted amount
        /// </summary>
        /// <param name="value">The value.</param>
        string FormatAmount(decimal value);

        /// <summary>
        /// Returns the formatted date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="dateFormat">The date format.</param>
        string FormatDate(DateTime date, string dateFormat);

        /// <summary>
        /// Returns date without time time component.
        /// </summary>
        /// <param name="date">
        /// The date.
        /// </param>
        string FormatDateWithoutTime(DateTime date);

        /// <summary>
        /// Converts date to local time.
        /// </summary>
        /// <param name="date">Date to convert.</param>
        /// <returns>Local date.</returns>
        DateTime ConvertToLocalTime(DateTime date);

        /// <summary>
        /// Converts the specified <paramref name="value"/> to UTC.
        /// </summary>
        /// <param name="value">Date to convert.</param>
        /// <returns>UTC date.</returns>
        DateTime ConvertToUtc(DateTime value);

        /// <summary>
        /// Returns formatted money value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Formatted money.</returns>
        string FormatMoney(decimal value);

        /// <summary>
        /// Fill fields for price or knockout market
        /// </summary>
        /// <param name="price">The price.</param>
        /// <param name="market">The market.</param>
        /// <param name="priceViewModel">The price updater to fill.</param>
        void FillPrice(decimal price, IMarket market, IMarketPriceUpdater priceViewModel);

        /// <summary>
        /// Returns amount display format string for market
        /// </summary>
        /// <param name="marketProductType">
        /// The <see cref="ProductType"/>.
        /// </param>
        string GetAmountDisplayFormatString(ProductType marketProductType);

        /// <summary>
        /// Returns amount edit format string for market.
        /// </summary>
        /// <param name="marketProductType">
        /// The <see cref="ProductType"/>.
        /// </param>
        string GetAmountEditFormatString(ProductType marketProductType);
    }
}
