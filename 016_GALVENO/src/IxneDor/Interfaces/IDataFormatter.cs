/*
 * Declares date, price, amount and money formatting plus UTC and local time conversion. Prices can
 * be formatted from a market's settings or from an explicit decimal count. FillPrice takes an
 * IMarketPriceUpdater, whose Update receives two price strings.
 */
#region using

using System;
using System.Globalization;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;

#endregion

namespace IxneDor.Interfaces
{
    public interface IDataFormatter
    {
        NumberFormatInfo GetAmountFormat(IMarket market);
        string FormatDate(DateTime date);
        string FormatDate(DateTime date, bool appendTimeZone);
        string FormatPrice(decimal value, IMarket market);
        string FormatPrice(decimal value, int decimalPlaces, bool wrapLastSymbol);
        string FormatAmount(decimal value);
        string FormatDate(DateTime date, string dateFormatString);
        DateTime ConvertToLocalTime(DateTime date);
        DateTime ConvertToUtc(DateTime value);
        string FormatMoney(decimal value);
        void FillPrice(decimal price, IMarket market, IMarketPriceUpdater priceViewModel);
    }
}
