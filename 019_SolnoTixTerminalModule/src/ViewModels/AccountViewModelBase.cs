using GALVENO.UI.ViewModels;
using SolnoTix.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// The margin figures of one trading account in its currency, as the account bar, the account
    /// details and the log-off confirmation show them.
    /// </summary>
    public class AccountViewModelBase : ViewModelBase
    {
        private string _currencyValue;
        private decimal _cash;
        private decimal _margin;
        private decimal _netEquity;
        private decimal _openTradeEquity;
        private decimal _marginIndicator;
        private decimal _tradingResource;

        /// <summary>
        /// Creates the figures; they stay empty until the first margin arrives.
        /// </summary>
        public AccountViewModelBase(IDataFormatter dataFormatter, IEventAggregator eventAggregator)
            : base(null, eventAggregator)
        {
            this.DataFormatter = dataFormatter;
        }

        /// <summary>Gets the formatter the view formats the figures with.</summary>
        public IDataFormatter DataFormatter { get; }

        /// <summary>Gets or sets the ISO code of the account currency.</summary>
        public string CurrencyValue
        {
            get { return this._currencyValue; }
            set { this.Set(ref this._currencyValue, value); }
        }

        /// <summary>Gets or sets the cash balance.</summary>
        public decimal Cash
        {
            get { return this._cash; }
            set { this.Set(ref this._cash, value); }
        }

        /// <summary>Gets or sets the margin in use.</summary>
        public decimal Margin
        {
            get { return this._margin; }
            set { this.Set(ref this._margin, value); }
        }

        /// <summary>Gets or sets the net equity.</summary>
        public decimal NetEquity
        {
            get { return this._netEquity; }
            set { this.Set(ref this._netEquity, value); }
        }

        /// <summary>Gets or sets the profit or loss of the open trades.</summary>
        public decimal OpenTradeEquity
        {
            get { return this._openTradeEquity; }
            set { this.Set(ref this._openTradeEquity, value); }
        }

        /// <summary>Gets or sets the margin indicator.</summary>
        public decimal MarginIndicator
        {
            get { return this._marginIndicator; }
            set { this.Set(ref this._marginIndicator, value); }
        }

        /// <summary>Gets or sets the funds left to trade with.</summary>
        public decimal TradingResource
        {
            get { return this._tradingResource; }
            set { this.Set(ref this._tradingResource, value); }
        }

        /// <summary>
        /// Takes every figure from the account margin just received.
        /// </summary>
        public void OnAccountMarginChanged(ClientAccountMarginDTO accountMargin)
        {
            this.CurrencyValue = accountMargin.CurrencyISO;
            this.Cash = accountMargin.Cash;
            this.Margin = accountMargin.Margin;
            this.NetEquity = accountMargin.NetEquity;
            this.OpenTradeEquity = accountMargin.OpenTradeEquity;
            this.MarginIndicator = accountMargin.MarginIndicator;
            this.TradingResource = accountMargin.TradingResource;
        }
    }
}
