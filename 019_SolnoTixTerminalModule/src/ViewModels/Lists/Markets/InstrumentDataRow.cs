/*
 * Wraps one instrument view model as a grid row: it exposes the instrument's id and name, relays
 * the row's buy, sell, conditional buy, chart, news, info and watchlist commands to the matching
 * commands on Data, and marks itself selected when one is used. It also owns the row's price
 * subscription. That subscription is kept active only while the row is loaded in the grid and its
 * panel is visible. UpdateVisibility and UpdatePanelVisibility each set one of those two flags and
 * then call UpdateSubscriptionStatus, while Unsubscribe releases the subscription entirely.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public class InstrumentDataRow : ViewModelBase, IInstrumentDataRow
    {
        /// <summary>
        /// False until the grid reports the row as loaded, so a new row holds no subscription.
        /// </summary>
        private bool _rowIsVisible;
        private Subscription _listener;
        private bool _isSelected;

        /// <summary>
        /// Both flags must be true; the property is virtual so a derived row can add its own
        /// conditions.
        /// </summary>
        protected virtual bool NeedSubscribe
        {
            get { return _rowIsVisible && _panelVisibility; }
        }

        public int MarketId
        {
            get { return Data.MarketId; }
        }

        public string Name
        {
            get { return Data.Name; }
        }

        public IInstrumentViewModel Data { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }

        public IDelegateCommand<Origin> SellMarketCommand { get; private set; }

        public IDelegateCommand<Origin> BuyMarketCommand { get; private set; }

        public IDelegateCommand<Origin> BuyConditionalCommand { get; private set; }

        public IDelegateCommand ShowInfoCommand { get; private set; }

        public IDelegateCommand OpenWatchlistsToAddCommand { get; private set; }

        public IDelegateCommand<Origin> OpenNewsCommand { get; private set; }

        public IDelegateCommand<Origin> OpenChartCommand { get; private set; }

        /// <summary>
        /// Builds a row with no localization registry or event aggregator; both are passed to the
        /// base as null.
        /// </summary>
        public InstrumentDataRow(IInstrumentViewModel model)
            : this(model, localizationRegistry: null, eventAggregator: null)
        {
        }

        /// <summary>
        /// Starts true, so row visibility alone decides until the panel reports being hidden.
        /// </summary>
        private bool _panelVisibility = true;

        public InstrumentDataRow(IInstrumentViewModel model, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            Data = model;
            SellMarketCommand = new DelegateCommandEx<Origin>(OnSellMarketCommand);
            BuyMarketCommand = new DelegateCommandEx<Origin>(OnBuyMarketCommand);
            ShowInfoCommand = new DelegateCommandEx(OnShowInfoCommand);
            OpenWatchlistsToAddCommand = new DelegateCommandEx(OnOpenWatchlistsToAddCommand);
            OpenNewsCommand = new DelegateCommandEx<Origin>(OnOpenNewsCommand);
            OpenChartCommand = new DelegateCommandEx<Origin>(OnOpenChartCommand);
            BuyConditionalCommand = new DelegateCommandEx<Origin>(OnBuyConditionalCommand);
        }

        /// <summary>
        /// The buy and sell style commands check CanExecute first, and the row is selected
        /// afterwards whether or not the command ran.
        /// </summary>
        private void OnBuyConditionalCommand(Origin origin)
        {
            if (Data.BuyConditionalCommand.CanExecute(origin))
                Data.BuyConditionalCommand.Execute(origin);
            IsSelected = true;
        }

        /// <summary>
        /// The open commands select the row first and then execute without a CanExecute check.
        /// </summary>
        private void OnOpenChartCommand(Origin origin)
        {
            IsSelected = true;
            Data.OpenChartCommand.Execute(origin);
        }

        private void OnOpenNewsCommand(Origin origin)
        {
            IsSelected = true;
            Data.OpenNewsCommand.Execute(origin);
        }

        private void OnOpenWatchlistsToAddCommand()
        {
            IsSelected = true;
            Data.OpenWatchlistsToAddCommand.Execute(null);
        }

        private void OnShowInfoCommand()
        {
            IsSelected = true;
            Data.ShowInfoCommand.Execute(null);
        }

        private void OnBuyMarketCommand(Origin origin)
        {
            if (Data.BuyMarketCommand.CanExecute(origin))
                Data.BuyMarketCommand.Execute(origin);
            IsSelected = true;
        }

        private void OnSellMarketCommand(Origin origin)
        {
            if (Data.SellMarketCommand.CanExecute(origin))
                Data.SellMarketCommand.Execute(origin);
            IsSelected = true;
        }

        /// <summary>
        /// Does nothing when no subscription exists, so a second call has no effect; afterwards a
        /// later visibility update can subscribe again.
        /// </summary>
        public void Unsubscribe()
        {
            if (_listener == null) return;
            Data.Unsubscribe(this);
            _listener = null;
        }

        public void UpdateVisibility(bool isVisible)
        {
            _rowIsVisible = isVisible;
            UpdateSubscriptionStatus();
        }

        public void UpdatePanelVisibility(bool isVisible)
        {
            _panelVisibility = isVisible;
            UpdateSubscriptionStatus();
        }

        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// Subscribes lazily the first time both flags are true, and after that only toggles
        /// IsActive, so hiding a row or panel pauses the kept subscription instead of dropping it.
        /// Example: row loaded (true) and panel hidden (false) give IsActive false; showing the
        /// panel sets it back to true.
        /// </summary>
        protected void UpdateSubscriptionStatus()
        {
            if (NeedSubscribe && _listener == null)
            {
                _listener = Data.Subscribe(this);
            }

            if (_listener != null)
            {
                _listener.IsActive = NeedSubscribe;
            }
        }
    }
}
