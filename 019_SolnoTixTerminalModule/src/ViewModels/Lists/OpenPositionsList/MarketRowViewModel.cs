/*
 * Summary row for one market in the open-positions list, holding one child OpenPositionViewModel
 * per position. Init syncs the children against a position list and recomputes the net amount,
 * direction label, amount-weighted open price and net equity. OnTradeMarginChanged updates one
 * child's PnL and re-sums margin, while Update(PriceDTO) sets market status and close price and
 * forwards the price to every child. Most numeric properties keep a raw value plus a formatted
 * string, and each notifies separately. Commands act on SelectedItem or the whole market through
 * the order-form service and the position manipulator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.News;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Services.TradeOrigins;
using System.Linq.Expressions;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
  /// <summary>
  /// Summary row of a market with its open positions. Allows closing all market positions, closing the selected position and amending it.
  /// </summary>
  public class MarketRowViewModel : LocalizableObject
  {
    /// <summary>
    /// Localization keys looked up in Init to label a net long or net short position.
    /// </summary>
    private const string SellKey = "OpenPositions_BuySellColumn_Sell";
    private const string BuyKey = "OpenPositions_BuySellColumn_Buy";
    /// <summary>
    /// The Amount and Open setters skip formatting while this is null. The constructor assigns it
    /// before Init and dereferences it directly, so a null market fails there.
    /// </summary>
    private ApiMarketInformationDTO _market;
    private readonly IOrderFormService _orderFormService;
    private readonly IPositionManipulator _positionManipulator;
    private readonly IDataFormatter _dataFormatter;
    private readonly IPriceProvider _priceProvider;
    private readonly ITerminalViewModelFactory _objectFactory;
    private readonly ITerminalSettingsService _settingsService;
    /// <summary>
    /// Child rows, one per position; the collection is created once in the constructor and passed
    /// to CollectionHelper.Sync on every Init.
    /// </summary>
    public ObservableCollectionEx<OpenPositionViewModel> Items { get; private set; }

    private DateTime? _marketExpiry;
    private static readonly string MarketExpiryPropertyName = PropertyName.For<MarketRowViewModel>(p => p.MarketExpiry);
    private static readonly string MarketExpiryValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.MarketExpiryValue);
    public DateTime? MarketExpiry
    {
      get { return _marketExpiry; }
      set
      {
        Set(ref _marketExpiry, value, MarketExpiryPropertyName);
        // A null expiry gives an empty string; the formatted text is stored through Set so the
        // read-only MarketExpiryValue also raises a notification.
        Set(ref _marketExpiryValue, value.HasValue ? _dataFormatter.FormatDate(value.Value, "d") : string.Empty, MarketExpiryValuePropertyName);
      }
    }

    private string _marketExpiryValue;
    public string MarketExpiryValue { get { return _marketExpiryValue; } }

    /// <summary>
    /// Returns 0 while no market is set.
    /// </summary>
    public int MarketId { get { return _market == null ? 0 : _market.MarketId; } }

    private static readonly string MarketNamePropertyName = PropertyName.For<MarketRowViewModel>(p => p.MarketName);
    private string _marketName;
    public string MarketName
    {
      get { return _marketName; }
      private set { Set(ref _marketName, value, MarketNamePropertyName); }
    }

    private static readonly string BuySellPropertyName = PropertyName.For<MarketRowViewModel>(p => p.BuySell);
    private string _buySell;
    public string BuySell
    {
      get { return _buySell; }
      private set { Set(ref _buySell, value, BuySellPropertyName); }
    }

    private static readonly string AmountPropertyName = PropertyName.For<MarketRowViewModel>(p => p.Amount);
    private static readonly string AmountValuePropertyName = PropertyName.For<MarketRowViewModel>(p => p.AmountValue);
    private decimal _amount;
    private string _amountValue;
    public decimal Amount
    {
      get { return _amount; }
      set
      {
        Set(ref _amount, value, AmountPropertyName);
        // Without a market the formatted text is left as it was, so AmountValue stays null until
        // _market exists.
        if (_market != null)
          Set(ref _amountValue, _dataFormatter.FormatAmount(value), AmountValuePropertyName);
      }
    }
    public string AmountValue { get { return _amountValue; } }

    private static readonly string OpenPropertyName = PropertyName.For<MarketRowViewModel>(p => p.Open);
    private static readonly string OpenValuePropertyName = PropertyName.For<MarketRowViewModel>(p => p.OpenValue);
    private decimal _open;
    private string _openValue;
    public decimal Open
    {
      get { return _open; }
      set
      {
        Set(ref _open, value, OpenPropertyName);
        // FormatPrice takes the market as an argument, so the text is only rebuilt once _market is
        // set.
        if (_market != null)
          Set(ref _openValue, _dataFormatter.FormatPrice(value, _market), OpenValuePropertyName);
      }
    }
    public string OpenValue { get { return _openValue; } }

    private static readonly string OpenTradeEquityPropertyName = PropertyName.For<MarketRowViewModel>(p => p.OpenTradeEquity);
    private static readonly string OpenTradeEquityValuePropertyName = PropertyName.For<MarketRowViewModel>(p => p.OpenTradeEquityValue);
    private decimal _openTradeEquity;
    private string _openTradeEquityValue;
    public decimal OpenTradeEquity
    {
      get { return _openTradeEquity; }
      private set
      {
        Set(ref _openTradeEquity, value, OpenTradeEquityPropertyName);
        // Unlike Amount and Open, this is formatted whether or not a market is set.
        Set(ref _openTradeEquityValue, _dataFormatter.FormatMoney(value), OpenTradeEquityValuePropertyName);
      }
    }
    public string OpenTradeEquityValue { get { return _openTradeEquityValue; } }

    private static readonly string CurrencyPropertyName = PropertyName.For<MarketRowViewModel>(p => p.Currency);
    private string _currency;
    public string Currency
    {
      get { return _currency; }
      private set { Set(ref _currency, value, CurrencyPropertyName); }
    }

    private static readonly string CloseValuePropertyName = PropertyName.For<MarketRowViewModel>(p => p.CloseValue);
    private string _closeValue;
    public string CloseValue
    {
      get { return _closeValue; }
      set { Set(ref _closeValue, value, CloseValuePropertyName); }
    }

    /// <summary>
    /// Set once in the constructor, with no change notification.
    /// </summary>
    public bool IsMarginReqVisible { get; private set; }

    private static readonly string MarginPropertyName = PropertyName.For<MarketRowViewModel>(p => p.Margin);
    private static readonly string MarginValuePropertyName = PropertyName.For<MarketRowViewModel>(p => p.MarginValue);
    private string _marginValue;
    private decimal _margin;

    public string MarginValue { get { return _marginValue; } }
    public decimal Margin
    {
      get { return _margin; }
      private set
      {
        Set(ref _margin, value, MarginPropertyName);
        Set(ref _marginValue, _dataFormatter.FormatMoney(value), MarginValuePropertyName);
      }
    }

    /// <summary>
    /// Written by Update without a change notification. CloseAllPositionsCommand checks the
    /// children's status, not this value.
    /// </summary>
    public bool IsMarketStatusNormal { get; private set; }

    /// <summary>
    /// Constant, so every market row can be expanded.
    /// </summary>
    public bool IsExpandable
    {
      get { return true; }
    }

    private static readonly string IsExpandedPropertyName = PropertyName.For<MarketRowViewModel>(p => p.IsExpanded);
    private bool _isExpanded;
    public bool IsExpanded
    {
      get { return _isExpanded; }
      set { Set(ref _isExpanded, value, IsExpandedPropertyName); }
    }

    private static readonly string SelectedItemPropertyName = PropertyName.For<MarketRowViewModel>(p => p.SelectedItem);
    private OpenPositionViewModel _selectedItem;
    public OpenPositionViewModel SelectedItem
    {
      get { return _selectedItem; }
      // HasSelection is computed from _selectedItem and has no setter, so its name is passed to
      // Set along with OnSelectedItemChanged, which re-queries the commands.
      set { Set(ref _selectedItem, value, OnSelectedItemChanged, SelectedItemPropertyName, HasSelectionPropertyName); }
    }

    public IDelegateCommand EditPositionCommand { get; private set; }
    public IDelegateCommand RemoveAllAttachedOrdersCommand { get; private set; }
    public IDelegateCommand ClosePositionCommand { get; private set; }
    public IDelegateCommand CloseMarketPositionsCommand { get; private set; }
    public IDelegateCommand CloseAllPositionsCommand { get; private set; }
    public IDelegateCommand ChangeAutoRolloverCommand { get; private set; }

    private static readonly string HasSelectionPropertyName = PropertyName.For<MarketRowViewModel>(p => p.HasSelection);
    public bool HasSelection { get { return _selectedItem != null; } }

    public MarketRowViewModel(
      IOrderFormService orderFormService,
      IPositionManipulator positionManipulator,
      IDataFormatter dataFormatter,
      IPriceProvider priceProvider,
      ITerminalViewModelFactory objectFactory,
      ILocalizationRegistry localizationRegistry,
      ITerminalSettingsService settingsService,
      ApiMarketInformationDTO market,
      IEnumerable<OpenPosition> positions,
      bool isMarginReqVisible)
      : base(localizationRegistry)
    {
      _orderFormService = orderFormService;
      _positionManipulator = positionManipulator;
      _dataFormatter = dataFormatter;
      _priceProvider = priceProvider;
      _objectFactory = objectFactory;
      _settingsService = settingsService;

      EditPositionCommand = new DelegateCommandEx(OnEditPositionCommand, CanEditPositionCommand);
      // Both lambdas read SelectedItem. The CanExecute check tests HasSelection first, because the
      // execute action dereferences SelectedItem without a null check.
      RemoveAllAttachedOrdersCommand = new DelegateCommandEx(() => { _orderFormService.RemoveAllAttachedOrders(SelectedItem.OrderId); }, () => HasSelection && SelectedItem.HasAttachedOrders);
      ClosePositionCommand = new DelegateCommandEx(OnClosePosition, CanClosePositionCommand);
      // No CanExecute predicate is passed, unlike the other commands.
      CloseMarketPositionsCommand = new DelegateCommandEx(OnCloseMarketPositions);
      // Enabled when at least one child position reports a normal market status.
      CloseAllPositionsCommand = new DelegateCommandEx(OnCloseAllPositions, () => Items.Any(p => p.IsMarketStatusNormal));
      ChangeAutoRolloverCommand = new DelegateCommandEx(OnChangeAutoRollover, () => HasSelection);

      IsMarginReqVisible = isMarginReqVisible;

      _market = market;
      MarketExpiry = market.ExpiryUtc;
      MarketName = market.Name;
      Items = new ObservableCollectionEx<OpenPositionViewModel>();
      // Items must exist before Init runs, because Init syncs into it.
      Init(positions);
    }

    public void Init(IEnumerable<OpenPosition> positions)
    {
      // Accumulators for one pass over the positions: signed net amount, gross amount, price times
      // amount, and signed equity.
      decimal netSum = 0;
      decimal sumAmount = 0;
      decimal weightedPrice = 0;
      decimal netPnlSum = 0;
      CollectionHelper.Sync(Items, positions, (OpenPosition position, ref OpenPositionViewModel model) =>
      {
        // Currency comes from the first position synced; once it is set, later positions and later
        // Init calls leave it unchanged.
        if (_currency == null)
          Currency = position.Currency;

        // Sync supplies a null model for a position that has no row yet. The new child reads
        // ShowTreeInOpenPositions at the moment it is created.
        if (model == null)
        {
          model = new OpenPositionViewModel(_orderFormService, _priceProvider, _dataFormatter, LocalizationRegistry, _settingsService.ShowTreeInOpenPositions, _objectFactory, _positionManipulator);
        }

        model.Update(position);
        // Buys add and sells subtract. For example, buy 10 and sell 4 give netSum 6 and sumAmount
        // 14; a missing OpenTradeEquity counts as 0.
        if (position.IsBuy)
        {
          netSum += position.Amount;
          netPnlSum += position.OpenTradeEquity ?? 0;
        }
        else
        {
          netSum -= position.Amount;
          netPnlSum -= position.OpenTradeEquity ?? 0;
        }
        sumAmount += position.Amount;
        // The weighted price sums both directions unsigned. Buy 10 at 100 plus sell 4 at 110 gives
        // 1000 + 440 = 1440.
        weightedPrice += position.TriggerPrice * position.Amount;
      });
      // Continuing the example, 1440 / 14 ≈ 102.857. An empty position list, or amounts that sum
      // to 0, makes this decimal division throw DivideByZeroException.
      Open = weightedPrice / sumAmount;
      // A flat net position shows "-". Otherwise the label is localized: the buy key when net long
      // and the sell key when net short.
      BuySell = netSum == 0 ? "-" : LocalizationRegistry.CurrentProvider.GetString(netSum > 0 ? BuyKey : SellKey);
      Amount = netSum;
      OpenTradeEquity = netPnlSum;
    }

    public void OnTradeMarginChanged(TradeMarginDTO obj)
    {
      // Only the child whose OrderId matches gets its PnL updated, but Margin is re-summed over
      // all children in every case.
      var item = Items.FirstOrDefault(p => p.OrderId == obj.OrderId);
      if (item != null)
        item.UpdatePnl(obj);
      Margin = Items.Sum(e => e.Margin);
    }

    private void OnEditPositionCommand()
    {
      _orderFormService.AmendPositionCommand.Execute(SelectedItem.OrderId);
    }

    private bool CanEditPositionCommand()
    {
      // Asks the amend command itself, so editing also depends on the order-form service accepting
      // this order id.
      return SelectedItem != null && _orderFormService.AmendPositionCommand.CanExecute(SelectedItem.OrderId);
    }

    private void OnCloseMarketPositions()
    {
      _positionManipulator.CloseMarketPositions(MarketId, MarketName);
    }

    private bool CanClosePositionCommand()
    {
      // CanExecute and execute build the same ClosePositionArgs with the PositionClosePriceRow
      // origin, so the check matches the call.
      return SelectedItem != null && _positionManipulator.ClosePositionCommand.CanExecute(new ClosePositionArgs(SelectedItem.OrderId, TradeOrigin.PositionClosePriceRow));
    }
    private void OnClosePosition()
    {
      _positionManipulator.ClosePositionCommand.Execute(new ClosePositionArgs(SelectedItem.OrderId, TradeOrigin.PositionClosePriceRow));
    }
    private void OnCloseAllPositions()
    {
      _positionManipulator.CloseAllPositions();
    }

    private void OnChangeAutoRollover()
    {
      _positionManipulator.ChangeAutoRollover(SelectedItem.OrderId);
    }

    protected void OnSelectedItemChanged()
    {
      // Every command is re-queried, including the ones whose CanExecute does not read
      // SelectedItem.
      ClosePositionCommand.RaiseCanExecuteChanged();
      CloseAllPositionsCommand.RaiseCanExecuteChanged();
      CloseMarketPositionsCommand.RaiseCanExecuteChanged();
      EditPositionCommand.RaiseCanExecuteChanged();
      RemoveAllAttachedOrdersCommand.RaiseCanExecuteChanged();
      ChangeAutoRolloverCommand.RaiseCanExecuteChanged();
    }

    public void Update(PriceDTO price)
    {
      // Only an Ok status summary counts as normal.
      IsMarketStatusNormal = price.StatusSummary == Business.Streaming.DataObjects.MarketStatusSummary.Ok;
      // A flat position shows the formatted bid and offer joined by a dash (bid 99 and offer 101
      // give "99-101"). A long position shows the bid, the price it would close at, and a short
      // position shows the offer.
      CloseValue = Amount == 0 ? string.Format("{0}-{1}", _dataFormatter.FormatPrice(price.Bid, _market), _dataFormatter.FormatPrice(price.Offer, _market)) : _dataFormatter.FormatPrice(Amount > 0 ? price.Bid : price.Offer, _market);
      foreach (var item in Items)
      {
        // Each child receives the same price so its own values follow the market.
        item.Update(price);
      }
    }

    public void RefreshFields()
    {
      // Self-assignment reruns each setter, so the formatted companion strings are rebuilt and
      // their Set calls are made again without changing the raw values.
      MarketExpiry = MarketExpiry;
      Open = Open;
      Amount = Amount;
      foreach (var item in Items)
      {
        // Children refresh their own formatted fields the same way.
        item.RefreshFields();
      }
    }
  }
}
