/*
 * Turns raw amounts into Money values in a given currency, converting between currencies with a
 * cached array of FX conversion markets fetched from the trading API. Rates are refreshed by a
 * timer whose interval comes from server settings, whenever the OpenPositions view opens, and on
 * demand for knockout conversions when none are cached. Every public conversion runs under
 * _convertionLock, and a fetch swaps in the new array under the same lock before raising
 * ConversionsChangedEvent. When no usable rate exists, results fall back to the unconverted amount
 * in its source currency instead of failing.
 */
using IxneDor.Collections;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Settings;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using IxneDor.Logging;
using GALVENO.Services.Core;
using SolnoTix;
using SolnoTix.Enums;
using GALVENO.UI.Core;
using GALVENO.UI.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace SolnoTix.Services.Portfolio
{
    public class MoneyService : RunnableServiceBase, IMoneyService
    {
        /// <summary>
        /// Used as the bridge currency when no direct or reversed rate links two currencies.
        /// </summary>
        internal const int UsdCurrencyId = 11;

        internal const string OpenPositionsViewName = "OpenPositions";

        private readonly ISession _session;

        private readonly IAccountMarginService _accountMarginService;

        private readonly ITradingApiService _tradingApiService;

        private readonly IAdvancedTimer _timer;

        private readonly ConversionsChangedEvent _conversionsChangedEvent;
        
        /// <summary>
        /// Null until the first successful fetch, then replaced as a whole by each later fetch.
        /// </summary>
        internal ConversionRateFxMarket[] Convertions;

        private readonly ICurrencyService _currencies;
        
        private readonly object _convertionLock = new object();
        /// <summary>
        /// Makes a new fetch skip while one is still awaiting the API; it is reset on both success
        /// and failure.
        /// </summary>
        private bool _requestLocked = false;

        public int? AccountCurrencyId => this._accountMarginService.GetAccountMargin()?.CurrencyId;

        public MoneyService(
            IEventAggregator eventAggregator,
            IAdvancedTimer timer,
            ITradingApiService tradingApiService,
            ISession session,
            IAccountMarginService accountMarginService,
            ILogger logger,
            ICurrencyService currencyService) 
            : base(logger)
        {
            _timer = timer;
            _tradingApiService = tradingApiService;
            _session = session;
            this._accountMarginService = accountMarginService;
            this._currencies = currencyService;

            this._conversionsChangedEvent = eventAggregator.GetEvent<ConversionsChangedEvent>();

            eventAggregator.GetEvent<ViewOpenedEvent>().Subscribe(this.OnViewOpenedEvent, ThreadOption.UIThread);

            // Hands GetTimerInterval and ReadConversions to the timer as its interval source and
            // callback.
            this._timer.Initialize(this.GetTimerInterval, this.ReadConversions);
        }

        public Money ConvertToEstimatedPnL(decimal value, bool isBuy, ProductType type, int fromCurrency, int toCurrency)
        {
            // Because && binds tighter than ||, a CFD always returns the amount unconverted in
            // fromCurrency, while spread betting does so only when CalcPnlNonIfx is set and
            // conversion is disabled.
            if (type == ProductType.ContractForDifference || type == ProductType.SpreadBetting
                && this._session.ServerSettings.CalcPnlNonIfx && !this._session.ServerSettings.EnableConversion)
            {
                return this.Create(fromCurrency, value);
            }

            // Otherwise the amount is treated as being in toCurrency, not fromCurrency, and
            // converted into the account currency.
            return this.ConvertToAccountCurrency(isBuy, toCurrency, value);
        }

        public Money ConvertFromEstimatedPnL(decimal value, bool isBuy, ProductType type, int fromCurrency, int toCurrency, bool isJpy)
        {
            // Same rule as ConvertToEstimatedPnL, except that a JPY spread-betting amount is
            // always converted; isJpy has no effect on CFDs.
            if (type == ProductType.ContractForDifference || type == ProductType.SpreadBetting
                && this._session.ServerSettings.CalcPnlNonIfx && !this._session.ServerSettings.EnableConversion && !isJpy)
            {
                return this.Create(fromCurrency, value);
            }

            return this.ConvertCurrency(isBuy, fromCurrency, toCurrency, value);
        }

        public Money Create(int currencyId, decimal? value)
        {
            // A null amount gives null Money; an unknown currency id throws from the currency
            // indexer.
            if (value == null)
            {
                return null;
            }

            return new Money(value.Value, this._currencies[currencyId]);
        }

        /// <summary>
        /// Get a currency by id
        /// </summary>
        public Currency GetCurrency(int id)
        {
            return _currencies[id];
        }

        public Money CheckCurrency(bool isBuy, ProductType productType, int currency, decimal value)
        {
            lock (this._convertionLock)
            {
                // Only spread-betting amounts are converted to the account currency; every other
                // product keeps its own currency.
                if (productType != ProductType.SpreadBetting)
                {
                    return this.Create(currency, value);
                }

                var accountCurrencyId = this.AccountCurrencyId;

                // Without a known account currency the amount is returned as it is.
                return accountCurrencyId == null
                    ? this.Create(currency, value)
                    : this.ConvertImp(
                        isBuy,
                        currency,
                        accountCurrencyId.Value,
                        value);
            }
        }

        public Money ConvertCurrency(bool isBuy, int fromCurrency, int toCurrency, decimal value)
        {
            lock (_convertionLock)
            {
                return ConvertImp(isBuy, fromCurrency, toCurrency, value);
            }
        }

        public Money ConvertToAccountCurrency(bool isBuy, int currency, decimal value, bool isKnockout = false)
        {
            lock (this._convertionLock)
            {
                var accountCurrencyId = this.AccountCurrencyId;

                return accountCurrencyId == null
                    ? this.Create(currency, value)
                    : this.ConvertImp(
                        isBuy,
                        currency,
                        accountCurrencyId.Value,
                        value,
                        isKnockout);
            }
        }

        private Money ConvertImp(bool isBuy, int currency, int toCurrency, decimal value, bool isKnockout = false)
        {
            if (isKnockout && this.Convertions.IsEmpty())
            {
                // Starts a fetch without waiting when a knockout conversion finds no rates; this
                // call still returns the unconverted amount, and the fetch bypasses the session
                // and EnableConversion checks in ReadConversions.
                Task.Run(async () => await this.GetConversionsAsync());
            }

            if (currency == toCurrency || this.Convertions.IsEmpty())
            {
                return this.Create(currency, value);
            }

            // Tries a direct or reversed rate first, then a two-leg route through USD, returning
            // the original amount and currency if either leg is missing. For example, 100 A with
            // an A→USD rate of 1.1 gives 110 USD, and a reversed B→USD rate of 1.25 then gives 110
            // / 1.25 = 88 B.
            var convertedValue = this.Convert(isBuy, currency, toCurrency, value);
            if (convertedValue.HasValue)
            {
                return this.Create(toCurrency, convertedValue.Value);
            }

            convertedValue = this.Convert(isBuy, currency, UsdCurrencyId, value);
            if (!convertedValue.HasValue)
            {
                return this.Create(currency, value);
            }

            convertedValue = this.Convert(isBuy, UsdCurrencyId, toCurrency, convertedValue.Value);
            if (!convertedValue.HasValue)
            {
                return this.Create(currency, value);
            }

            return this.Create(toCurrency, convertedValue.Value);
        }

        public override void Stop()
        {
            base.Stop();
            this._timer.Dispose();
        }

        private void OnViewOpenedEvent(ViewType viewType)
        {
            // Refreshes rates when the open positions view appears; the constructor subscribes
            // this handler on the UI thread.
            if (viewType.Name == OpenPositionsViewName)
            {
                ReadConversions();
            }
        }
        /// <summary>
        /// Declared async void because it is handed to the timer and the view event as a callback;
        /// exceptions from the fetch itself are caught in GetConversionsAsync and passed to
        /// OnError.
        /// </summary>
        private async void ReadConversions()
        {
            // No fetch is made while logged out or logging out, or when the server disables
            // conversion.
            if (this._session.Status.In(SessionStatus.LoggedOut, SessionStatus.LogoutInProgress) ||
                !this._session.ServerSettings.EnableConversion)
            {
                return;
            }

            await this.GetConversionsAsync();
        }

        private async Task GetConversionsAsync()
        {
            if (this._requestLocked)
            {
                return;
            }

            try
            {
                this._requestLocked = true;
                var response = await this._tradingApiService.TradingApiV2.GetConversionRateFxMarkets();

                // ConvertImp reads Convertions several times under this lock, so the swap waits
                // for any running conversion and a single conversion never mixes two rate sets.
                lock (_convertionLock)
                {
                    this.Convertions = response.ConversionRateFxMarkets;
                }

                this._requestLocked = false;
                // Raised only after a successful fetch, with the new rates already in place.
                this._conversionsChangedEvent.Publish(EventArgs.Empty);
            }
            catch (Exception e)
            {
                this._requestLocked = false;
                OnError(e);
            }
        }

        private TimeSpan? GetTimerInterval(IServerSettings serverSettings)
        {
            return serverSettings.ConversionRateRefreshInterval;
        }

        /// <summary>Converts the amount using the direct conversion rate,
        /// or the reversed one (Amount/Price) when no direct rate exists</summary>
        /// <param name="from">currency that should be converted (Amount)</param>
        /// <param name="to">Price</param>
        /// <param name="value">amount</param>
        /// <returns>converted value or null</returns>
        private decimal? Convert(bool isBuy, int from, int to, decimal value)
        {
            // A direct rate must exist for the trade side (HasConversion(isBuy)); its rate
            // multiplies the amount.
            var directConverionRate = this.Convertions?.FirstOrDefault(
                e => e.FromCurrencyId == from && e.ToCurrencyId == to && e.HasConversion(isBuy));

            if (directConverionRate != null)
            {
                return value * directConverionRate.GetConversion(isBuy);
            }

            var reversedConversionRate = this.Convertions?.FirstOrDefault(
                e => e.ToCurrencyId == from && e.FromCurrencyId == to && e.HasConversion(isBuy));

            // A reversed rate divides instead, e.g. 200 with a to→from rate of 2 gives 100; with
            // no match, the lifted division by null yields null, as it does when Convertions is
            // null.
            return value / reversedConversionRate?.GetConversion(isBuy);
        }
    }
}
