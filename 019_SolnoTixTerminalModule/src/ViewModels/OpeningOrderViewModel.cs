/*
 * Holds one order's raw values for a terminal display and keeps a formatted display string beside
 * most of them. Setting IsBuy, Amount, Price, ExecutedDate or ChangedDate also writes the matching
 * display field, using the injected data formatter or the current localization provider. TypeValue
 * is instead looked up each time it is read. The display-only properties have no setters, so they
 * change only through their raw counterparts. RefreshFields re-runs those setters with the current
 * values so every string is rebuilt from the current formatter and provider, then raises change
 * notifications explicitly for three properties.
 */
using System;
using System.Linq.Expressions;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using Expression = System.Linq.Expressions.Expression;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class OpeningOrderViewModel : ViewModelBase
    {
        #region Private members
        #region Translations

        /// <summary>
        /// Localization keys for the buy/sell label; the IsBuy setter passes BuyKey to the current
        /// provider when true and SellKey when false.
        /// </summary>
        protected const string SellKey = "ClosedPositions_BuySellColumn_Sell";
        protected const string BuyKey = "ClosedPositions_BuySellColumn_Buy";

        #endregion

        #region Property names

        /// <summary>
        /// Property names are captured once from lambda expressions and cached statically; these
        /// are the names passed to Set and OnPropertyChanged throughout the class.
        /// </summary>
        private static readonly string OrderIdPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.OrderId);
        private static readonly string IsBuyPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.IsBuy);
        private static readonly string BuySellPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.BuySell);
        private static readonly string AmountPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.Amount);
        private static readonly string AmountValuePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.AmountValue);
        private static readonly string PricePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.Price);
        private static readonly string PriceValuePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.PriceValue);
        private static readonly string ExecutedDatePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.ExecutedDate);
        private static readonly string ExecutedDateValuePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.ExecutedDateValue);
        private static readonly string RealisedPnlPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.RealisedPnl);
        private static readonly string TypePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.Type);
        private static readonly string TypeValuePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.TypeValue);
        private static readonly string ChangedDatePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.ChangedDate);
        private static readonly string ChangedDateValuePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.ChangedDateValue);
        private static readonly string MarketNamePropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.MarketName);
        private static readonly string MarketIdPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.MarketId);
        private static readonly string RealisedPnlCurrencyPropertyName = PropertyName.For<OpeningOrderViewModel>(p => p.RealisedPnlCurrency);
        #endregion

        #endregion

        #region Protected members

        protected readonly IDataFormatter DataFormatter;
        /// <summary>
        /// Not null-checked by the constructor; it is passed to FormatPrice on every Price
        /// assignment.
        /// </summary>
        protected readonly ApiMarketInformationDTO Market;

        #endregion

        #region Constructor
        public OpeningOrderViewModel(IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, ApiMarketInformationDTO market)
            : base(localizationRegistry, null)
        {
            // Only the formatter and the registry are required; a null market is accepted as is.
            if (dataFormatter == null)
                throw new ArgumentNullException("dataFormatter");
            if (localizationRegistry == null)
                throw new ArgumentNullException("localizationRegistry");


            DataFormatter = dataFormatter;
            Market = market;
        }
        #endregion

        #region Public properties

        private int _marketId;
        public int MarketId
        {
            get { return _marketId; }
            set { Set(ref _marketId, value, MarketIdPropertyName); }
        }

        private string _marketName;

        public string MarketName
        {
            get { return _marketName; }
            set { Set(ref _marketName, value, MarketNamePropertyName); }
        }

        private string _orderId;
        public string OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value, OrderIdPropertyName); }
        }

        private bool _isBuy;
        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                // BuySell has no setter, so its backing field is written here directly, keeping
                // the label in step with the flag on every assignment.
                Set(ref _isBuy, value, IsBuyPropertyName);
                Set(ref _buySell, LocalizationRegistry.CurrentProvider.GetString(value ? BuyKey : SellKey, false), BuySellPropertyName);
            }
        }

        private string _buySell;
        public string BuySell
        {
            get { return _buySell; }
        }

        private decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value, AmountPropertyName);
                // AmountValue is produced only by this line, so it is rebuilt from the new amount
                // on each assignment.
                Set(ref _amountValue, DataFormatter.FormatAmount(value), AmountValuePropertyName);
            }
        }

        private string _amountValue;
        public string AmountValue
        {
            get { return _amountValue; }
        }


        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set
            {
                Set(ref _price, value, PricePropertyName);
                // Price formatting takes the market passed to the constructor along with the
                // value, so the same price can render differently for different markets.
                Set(ref _priceValue, DataFormatter.FormatPrice(value, Market), PriceValuePropertyName);
            }
        }

        private string _priceValue;
        public string PriceValue
        {
            get { return _priceValue; }
        }

        private DateTime? _executedDate;
        public DateTime? ExecutedDate
        {
            get { return _executedDate; }
            set
            {
                Set(ref _executedDate, value, ExecutedDatePropertyName);
                // Assigning null updates ExecutedDate but leaves ExecutedDateValue holding the
                // string formatted from the last non-null date.
                if (value.HasValue)
                    Set(ref _executedDateValue, DataFormatter.FormatDate(value.Value), ExecutedDateValuePropertyName);
            }
        }

        private string _executedDateValue;
        public string ExecutedDateValue
        {
            get { return _executedDateValue; }
        }


        private decimal? _realisedPnl;
        public decimal? RealisedPnl
        {
            get { return _realisedPnl; }
            set
            {
                // RealisedPnl has no formatted counterpart; RealisedPnlCurrency is a separate
                // property that is set independently.
                Set(ref _realisedPnl, value, RealisedPnlPropertyName);
            }
        }

        private string _realisedPnlCurrency;
        public string RealisedPnlCurrency
        {
            get { return _realisedPnlCurrency; }
            set { Set(ref _realisedPnlCurrency, value, RealisedPnlCurrencyPropertyName); }
        }

        private TradeHistoryOrderType _type;
        public TradeHistoryOrderType Type
        {
            get { return _type; }
            // TypeValue has no backing field, so its name is passed together with Type's name when
            // Type is set.
            set { Set(ref _type, value, TypePropertyName, TypeValuePropertyName); }
        }

        public string TypeValue
        {
            // Looked up on every read from the provider that is current at that moment, so it
            // reflects a provider change once a change notification for TypeValue is raised.
            get { return LocalizationRegistry.CurrentProvider.GetString(Type); }
        }

        private DateTime _changedDate;
        public DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                Set(ref _changedDate, value, ChangedDatePropertyName);
                Set(ref _changedDateValue, DataFormatter.FormatDate(value), ChangedDateValuePropertyName);
            }
        }

        private string _changedDateValue;
        public string ChangedDateValue
        {
            get { return _changedDateValue; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reassigning each property to its own value sends it back through its setter, which
        /// reformats AmountValue, PriceValue, ChangedDateValue and a non-null ExecutedDateValue,
        /// and re-reads the BuySell label from the current provider. RealisedPnl has no display
        /// string, so its self-assignment only repeats the Set call. Type is not reassigned; its
        /// text is refreshed through the notification on the last line instead.
        /// </summary>
        public virtual void RefreshFields()
        {
            IsBuy = IsBuy;
            Amount = Amount;
            Price = Price;
            ExecutedDate = ExecutedDate;
            RealisedPnl = RealisedPnl;
            ChangedDate = ChangedDate;

            // Raised directly for the two date properties and TypeValue. TypeValue needs it
            // because it is computed on read and no setter in this method names it.
            OnPropertyChanged(ExecutedDatePropertyName, ChangedDatePropertyName, TypeValuePropertyName);
        }

        #endregion

    }
}
