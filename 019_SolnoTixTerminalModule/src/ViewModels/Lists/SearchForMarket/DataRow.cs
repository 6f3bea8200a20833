/*
 * Represents one market in a search result list, wrapping an InstrumentViewModel and forwarding
 * price updates and the IInstrumentViewModel calls to it. Checking a row subscribes it with the
 * markets service and refreshes its price; unchecking unsubscribes it. CFD option markets and some
 * underlying types are treated as permanently checked. The pending-order and open-position texts
 * each drive a Has flag that changes only through their setters.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    #region Using

    using IxneDor;
    using IxneDor.Core;
    using IxneDor.Helpers;
    using IxneDor.Interfaces;
    using GALVENO.Services.Localization;
    using SolnoTix.Enums;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Controls.Commands;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Queues.Mappers.DataObjects;
    using SolnoTix.TerminalModule.Business.Instruments;

    #endregion Using

    public class DataRow : ObjectBase, IInstrumentViewModel
    {
        /// <summary>
        /// True for CFD option markets and for the underlying types Options, RfqIndex and
        /// ExpiringMarketData; fixed at construction.
        /// </summary>
        private readonly bool _alwaysChecked;
        private readonly IMarketsService _marketsService;

        #region IsChecked

        private static readonly string IsCheckedPropertyName = PropertyName.For<DataRow>(p => p.IsChecked);
        private bool _isChecked;

        #endregion IsChecked

        protected static readonly string MarketStatusNamePropertyName = PropertyName.For<DataRow>(p => p.MarketStatusName);

        #region PendingOrders

        private static readonly string PendingOrdersPropertyName = PropertyName.For<DataRow>(p => p.PendingOrders);
        private string _pendingOrders;
        private static readonly string HasPendingOrdersPropertyName = PropertyName.For<DataRow>(p => p.HasPendingOrders);
        private bool _hasPendingOrders;

        #endregion PendingOrders

        #region OpenPositions

        private static readonly string HasOpenPositionsPropertyName = PropertyName.For<DataRow>(p => p.HasOpenPositions);
        private bool _hasOpenPositions;
        private static readonly string OpenPositionsPropertyName = PropertyName.For<DataRow>(p => p.OpenPositions);
        private string _openPositions;

        #endregion OpenPositions

        public InstrumentViewModel Data { get; private set; }

        #region Properties

        public ApiMarketInformationDTO Market
        {
            get { return Data.Market; }
        }

        public int MarketId
        {
            get { return Data.MarketId; }
        }

        public string Name
        {
            get { return Data.Name; }
        }

        /// <summary>
        /// For example, MarketId 400 gives "SearchForMarket_MarketId_400".
        /// </summary>
        public string MarketAutomationId { get { return string.Format("SearchForMarket_MarketId_{0}", Market.MarketId); } } 

        public IDelegateCommand PendingOrdersCommand { get; internal set; }
        public IDelegateCommand OpenPositionsCommand { get; internal set; }

        public bool IsChackeble
        {
            get { return !_alwaysChecked; }
        }

        public bool IsOption { get; private set; }

        /// <summary>
        /// Null when the market has no weighting.
        /// </summary>
        public int? Relevance
        {
            get { return Data.Market.Weighting; }
        }

        #region IsChecked

        public bool IsChecked
        {
            // Always-checked rows read as checked even while the stored flag is false.
            get { return _isChecked || _alwaysChecked; }
            // MarketStatusName is raised too because its value depends on IsChecked.
            set { Set(ref _isChecked, value, OnIsCheckedChanged, IsCheckedPropertyName, MarketStatusNamePropertyName); }
        }

        #endregion IsChecked

        #region MarketStatusName

        public string MarketStatusName
        {
            // Returns null for unchecked rows, so a status appears only for checked or
            // always-checked markets.
            get { return IsChecked ? Data.MarketStatusName : null; }
        }

        #endregion MarketStatusName

        #region PendingOrders

        public string PendingOrders
        {
            get { return _pendingOrders; }
            set
            {
                Set(ref _pendingOrders, value, PendingOrdersPropertyName);
                // The flag is derived from the new text: null, empty or whitespace gives false, so
                // "  " clears it and "2" sets it.
                Set(ref _hasPendingOrders, !string.IsNullOrWhiteSpace(value), HasPendingOrdersPropertyName);
            }
        }

        public bool HasPendingOrders
        {
            get { return _hasPendingOrders; }
        }

        #endregion PendingOrders

        #region OpenPositions

        public bool HasOpenPositions
        {
            get { return _hasOpenPositions; }
        }

        public string OpenPositions
        {
            get { return _openPositions; }
            set 
            {
                Set(ref _openPositions, value, OpenPositionsPropertyName);
                // Same rule as for PendingOrders: whitespace-only text counts as no open
                // positions.
                Set(ref _hasOpenPositions, !string.IsNullOrWhiteSpace(value), HasOpenPositionsPropertyName);
            }
        }

        #endregion OpenPositions

        #endregion Properties

        public DataRow(IMarketsService marketsService, InstrumentViewModel data)
        {
            // Data must be assigned first because Market reads Data.Market. IsOption must be set
            // before _alwaysChecked, which uses it.
            Data = data;
            _marketsService = marketsService;
            IsOption = Market.MarketType == MarketType.CFDOption;

            _alwaysChecked = IsOption || Market.UnderlyingType == MarketUnderlyingType.Options ||
                Market.UnderlyingType == MarketUnderlyingType.RfqIndex ||
                Market.UnderlyingType == MarketUnderlyingType.ExpiringMarketData;
        }

        private void OnIsCheckedChanged()
        {
            // Follows the stored _isChecked and not the IsChecked getter, so an always-checked row
            // subscribes only after _isChecked itself becomes true.
            if (_isChecked)
            {
                // The row registers itself under the market id, and the same id and instance are
                // used to unsubscribe.
                _marketsService.Subscribe(Market.MarketId, this);
                Data.RefreshPrice();
            }
            else
            {
                _marketsService.UnSubscribe(Market.MarketId, this);
            }
        }

        void IInstrumentViewModel.Refresh()
        {
            Data.Refresh();
            // The status text is announced again after the refresh because MarketStatusName reads
            // through Data and has no setter of its own.
            OnPropertyChanged(MarketStatusNamePropertyName);
        }

        void IInstrumentViewModel.SetDefaultAmounts(decimal[] defaultTradeAmounts)
        {
            Data.SetDefaultAmounts(defaultTradeAmounts);
        }

        public void Update(PriceDTO price)
        {
            Data.Update(price);
        }

        void IInstrumentViewModel.OnServerSettingsChanged()
        {
            Data.OnServerSettingsChanged();
        }

        public override string ToString()
        {
            // Text rendering of the row shows the instrument name.
            return Data.Name;
        }
    }
}
