/*
 * Declares money creation and conversions keyed by integer currency ids. Conversions run between
 * two currencies, into the account currency, and to and from estimated profit and loss.
 */
using System.Diagnostics.CodeAnalysis;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    public interface IMoneyService
    {
        /// <summary>
        /// Nullable, so the account currency can be absent.
        /// </summary>
        int? AccountCurrencyId { get; }

        Money Create(int currencyId, decimal? value);
        Currency GetCurrency(int id);
        /// <summary>
        /// Every Money-returning method except Create takes a buy flag, so direction can affect the
        /// result.
        /// </summary>
        Money CheckCurrency(bool isBuy, ProductType productType, int currency, decimal value);
        Money ConvertCurrency(bool isBuy, int fromCurrency, int toCurrency, decimal value);
        Money ConvertToAccountCurrency(bool isBuy, int currency, decimal value, bool isKnockout = false);
        /// <summary>
        /// Only this direction takes an isJpy flag; ConvertToEstimatedPnL has no counterpart.
        /// </summary>
        Money ConvertFromEstimatedPnL(decimal value, bool isBuy, ProductType type, int fromCurrency, int toCurrency, bool isJpy);
        Money ConvertToEstimatedPnL(decimal value, bool isBuy, ProductType type, int fromCurrency, int toCurrency);
    }
}
