using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SolnoTix.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// The margin figures of an account, for the account bar and the account dialogs.
    /// </summary>
    public class AccountViewModelBase : INotifyPropertyChanged
    {
        private string _currencyValue;
        private decimal _cash;
        private decimal _margin;
        private decimal _netEquity;
        private decimal _openTradeEquity;
        private decimal _marginIndicator;
        private decimal _tradingResource;

        /// <summary>
        /// The event aggregator may be null for a view model that is updated by its owner.
        /// </summary>
        public AccountViewModelBase(IDataFormatter dataFormatter, IEventAggregator eventAggregator)
        {
            DataFormatter = dataFormatter;
            EventAggregator = eventAggregator;
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        protected IDataFormatter DataFormatter { get; }

        protected IEventAggregator EventAggregator { get; }

        /// <summary>
        /// ISO code of the account currency.
        /// </summary>
        public string CurrencyValue
        {
            get { return _currencyValue; }
            set { Set(ref _currencyValue, value); }
        }

        public decimal Cash
        {
            get { return _cash; }
            set { Set(ref _cash, value); }
        }

        public decimal Margin
        {
            get { return _margin; }
            set { Set(ref _margin, value); }
        }

        public decimal NetEquity
        {
            get { return _netEquity; }
            set { Set(ref _netEquity, value); }
        }

        public decimal OpenTradeEquity
        {
            get { return _openTradeEquity; }
            set { Set(ref _openTradeEquity, value); }
        }

        public decimal MarginIndicator
        {
            get { return _marginIndicator; }
            set { Set(ref _marginIndicator, value); }
        }

        public decimal TradingResource
        {
            get { return _tradingResource; }
            set { Set(ref _tradingResource, value); }
        }

        /// <summary>
        /// Shows the new margin of the account; a null margin leaves the figures as they are.
        /// </summary>
        public virtual void OnAccountMarginChanged(ClientAccountMarginDTO accountMargin)
        {
            if (accountMargin == null)
            {
                return;
            }

            CurrencyValue = accountMargin.CurrencyISO;
            Cash = accountMargin.Cash;
            Margin = accountMargin.Margin;
            NetEquity = accountMargin.NetEquity;
            OpenTradeEquity = accountMargin.OpenTradeEquity;
            MarginIndicator = accountMargin.MarginIndicator;
            TradingResource = accountMargin.TradingResource;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
