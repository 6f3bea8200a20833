/*
 * Keeps a list of stop/limit rows attached to a parent order, keeps each row in step with the
 * parent's direction, amount and prices, checks that the per-leg totals do not exceed the parent
 * amount, and builds submission DTOs from the rows. Initialize must run first: it takes the
 * parent's state, adds the first row and subscribes to the parent's IsBuy and Amount changes.
 * Setters for shared values store the value here and copy it into every row. SetIfDone rebuilds
 * the rows from existing if-done orders. Rows removed while holding data are kept in a side list
 * and still included, with both legs disabled, by the Create methods.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using SolnoTix;
    using SolnoTix.Enums;
    using SolnoTix.Interfaces;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Services.Queues.Mappers.DataObjects;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using Prism.Events;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Portfolio;

    public class AttachedOrdersViewModel : AmountAwareViewModel, IAttachedOrdersViewModel, IOrderFormSettingsDepended
    {
        private const string ConfirmationKey = "MultipleOrder_AttachedOrders_RemovalConfirmation";
        internal const string TitleKey = "Order_StopsAndLimits";
        /// <summary>
        /// Rows removed while they had data, with both legs already disabled; every Create method
        /// unions these with Models, and nothing in this class clears the list.
        /// </summary>
        private readonly IList<StopLimitViewModel> _removedModels = new List<StopLimitViewModel>();
        private bool _isEntryOrder;
        private readonly IDataFormatter _dataFormatter;
        private readonly IInteractionService _interactionService;
        private readonly IMoneyService _moneyService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IAttachedOrderStrategy _attachedOrderStrategy;
        /// <summary>
        /// Only ever incremented, so each row gets a new ModelIndex and indexes are not reused
        /// after a removal.
        /// </summary>
        private int _stopLimitModelsCount;
        /// <summary>
        /// Latest quote, handed to each newly created row; updated by OnPriceChanged.
        /// </summary>
        private PriceDTO _price;
        private bool _isPositionOrders;
        private decimal? _parentTriggerPrice;
        private decimal? _priceForDistanceAway;
        private decimal? _parentAmount;
        private string _parentAmountText;
        private StopLimitViewModel _selectedModel;
        private bool _isEnabled = true;
        private string _title;
        private bool _isBuy;

        public AttachedOrdersViewModel(
            IDataFormatter dataFormatter,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            IEventAggregator eventAggregator,
            ITradingCalculationsService calculationsService,
            OrderFormSettings settings,
            IAttachedOrderStrategy attachedOrderStrategy,
            IMoneyService moneyService)
            : base(localizationRegistry, eventAggregator)
        {
            this.Settings = settings;
            _dataFormatter = dataFormatter;
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;
            _attachedOrderStrategy = attachedOrderStrategy;
            _moneyService = moneyService;
            this.CalculationsService = calculationsService;
            // The Add button's enabled state is re-queried from the ParentAmount setter and from
            // UpdateTotalAmountDependencies.
            this.AddCommand = new DelegateCommandEx(this.OnAddCommand, this.CanAddCommand);
            this.RemoveCommand = new DelegateCommandEx<StopLimitViewModel>(this.OnRemove);
            this.RemoveAllCommand = new DelegateCommandEx(this.OnRemoveAll, () => { return this.IsRemoveAllEnabled; });
            this.Models = new ObservableCollectionEx<StopLimitViewModel>();
            // Any add, remove or clear recomputes the totals and re-queries RemoveAll.
            this.Models.CollectionChanged += this.OnModelsCollectionChanged;
            this.AddChild(this.Models);
            this.IsRemoveAllButtonVisible = true;
            this.Title = this.GetString(TitleKey);
        }

        protected ITradingCalculationsService CalculationsService { get; }

        protected OrderFormSettings Settings { get; private set; }

        public bool IsExpanderButtonHidden { get; set; }

        public bool IsCollapsed
        {
            get { return !_propertyRegistry.Properties.GlobalSettings.IsExpandedStopLimitCollection; }
            set
            {
                // The stored flag means expanded, so collapsing writes false; while IsEnabled is
                // false the expression always yields true, for example value true gives false ||
                // true, so the section stays expanded.
                _propertyRegistry.Properties.GlobalSettings.IsExpandedStopLimitCollection = !value || !this.IsEnabled;
                this.RaiseCollapsedChanged();
            }
        }

        public event EventHandler IsCollapsedChanged;

        public bool IsPositionOrders
        {
            get { return _isPositionOrders; }
            internal set
            {
                this.Set(ref _isPositionOrders, value, nameof(IsPositionOrders));
                // Runs on every assignment, even when Set reports no change, so every row always
                // ends up with the parent value.
                this.Models.Foreach(p => p.IsPositionOrders = value);
            }
        }

        public decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set
            {
                this.Set(ref _parentTriggerPrice, value, nameof(ParentTriggerPrice));
                // Each row gets the same trigger price the parent view model holds.
                this.Models.Foreach(p => p.ParentTriggerPrice = value);
            }
        }

        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            set
            {
                // Raises no change notification of its own; only the rows are updated.
                _priceForDistanceAway = value;
                this.Models.Foreach(p => p.PriceForDistanceAway = value);
            }
        }

        public decimal? ParentAmount
        {
            get { return _parentAmount; }
            private set
            {
                // Both validity flags compare against ParentAmount, so they are re-raised only
                // when it actually changes; the text, row and command updates below run on every
                // assignment.
                if (this.Set(ref _parentAmount, value, nameof(ParentAmount)))
                    this.OnPropertyChanged(nameof(IsTotalLimitAmountValid), nameof(IsTotalStopAmountValid));

                // Null clears the text rather than formatting zero.
                this.ParentAmountText = value.HasValue ? _dataFormatter.FormatAmount(value.Value) : string.Empty;
                this.Models.Foreach(p => p.ParentAmount = value);
                this.AddCommand.RaiseCanExecuteChanged();
            }
        }

        public string ParentAmountText
        {
            get { return _parentAmountText; }
            private set { this.Set(ref _parentAmountText, value, nameof(ParentAmountText)); }
        }

        public StopLimitViewModel SelectedModel
        {
            get { return _selectedModel; }
            set { this.Set(ref _selectedModel, value, nameof(SelectedModel)); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            private set
            {
                if (this.Set(ref _isEnabled, value, nameof(IsEnabled)))
                {
                    // The IsCollapsed setter depends on IsEnabled, so bindings re-read it when
                    // IsEnabled changes.
                    this.OnPropertyChanged(nameof(this.IsCollapsed));
                }
            }
        }

        public IObservableCollection<StopLimitViewModel> Models { get; }

        /// <summary>
        /// Only enabled limit legs count, and a null quantity counts as 0; enabled limits of 3 and
        /// 2 plus a disabled one of 5 give 5.
        /// </summary>
        public decimal TotalLimitAmount => this.Models.Where(p => p.LimitModel.IsEnabled).Sum(p => p.LimitModel.QuantityModel.Value.GetValueOrDefault());

        public override bool IsValid
        {
            // Fails if any row is invalid or if either leg total goes over the parent amount.
            get { return base.IsValid && this.IsTotalStopAmountValid && this.IsTotalLimitAmountValid; }
        }

        /// <summary>
        /// A null parent amount counts as 0, so any positive limit total is then invalid.
        /// </summary>
        public virtual bool IsTotalLimitAmountValid => this.TotalLimitAmount <= this.ParentAmount.GetValueOrDefault();

        public string TotalLimitAmountValue => _dataFormatter.FormatAmount(this.TotalLimitAmount);

        /// <summary>
        /// Same rule as TotalLimitAmount, applied to the stop legs.
        /// </summary>
        public decimal TotalStopAmount => this.Models.Where(p => p.StopModel.IsEnabled).Sum(p => p.StopModel.QuantityModel.Value.GetValueOrDefault());

        public virtual bool IsTotalStopAmountValid => this.TotalStopAmount <= this.ParentAmount.GetValueOrDefault();

        public string TotalStopAmountValue => _dataFormatter.FormatAmount(this.TotalStopAmount);

        /// <summary>
        /// Hidden for MT4 users and when associated orders are enabled; refreshed when settings
        /// change.
        /// </summary>
        public bool IsAddStopLimitButtonVisible => !this.Settings.IsMT4User && !this.Settings.IsAssociatedOrdersEnabled;

        public bool IsRemoveAllButtonVisible { get; protected set; }

        public string Title
        {
            get { return _title; }
            protected set { this.Set(ref _title, value, nameof(Title)); }
        }

        public bool IsBuy
        {
            get { return _isBuy; }
            protected set
            {
                this.Set(ref _isBuy, value, nameof(IsBuy));
                this.Models.Foreach(p => p.IsBuy = value);
            }
        }

        private bool IsRemoveAllEnabled
        {
            get
            {
                // With several rows there is always something to remove.
                if (this.Models.Count > 1)
                    return true;

                // A single empty row gives nothing to remove, because OnRemoveAll would only
                // replace it with another empty row.
                return this.Models.Any() && this.Models.First().HasData;
            }
        }

        private decimal? KnockoutLevel { get; set; }

        public IDelegateCommand AddCommand { get; }

        public IDelegateCommand<StopLimitViewModel> RemoveCommand { get; }

        public IDelegateCommand RemoveAllCommand { get; }

        public virtual void Initialize(IOrderViewModelBase parent)
        {
            // Passed into every row constructor.
            _isEntryOrder = parent is OrderViewModel;

            // The field is set directly, so no notification or row update runs; Models is still
            // empty at this point.
            _parentTriggerPrice = parent.TriggerPrice;
            this.Market = parent.Market;
            _price = parent.Quote; // initial value only
            // ParentAmount has to be set before AddNewModel so the first row's default quantities
            // use it.
            this.ParentAmount = parent.Amount;
            this.KnockoutLevel = parent.KnockoutLevel;
            this.AddNewModel();
            // Set after the first row exists so the setter copies the direction into it; attached
            // orders take the side opposite to the parent.
            this.IsBuy = !parent.IsBuy;
            // From here on, parent IsBuy and Amount changes are routed through
            // OnParentPropertyChanged.
            parent.PropertyChanged += this.OnParentPropertyChanged;
            // The strategy is given the parent and this view model only after the first row has
            // been added.
            _attachedOrderStrategy.Initialize(parent, this);
        }

        protected void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var parent = sender as IOrderViewModelBase;
            // nameof is resolved at compile time, so these comparisons work even if the cast
            // returned null.
            if (e.PropertyName == nameof(parent.IsBuy))
                this.OnParentIsBuyChanged(parent);
            else if (e.PropertyName == nameof(parent.Amount))
                this.OnParentAmountChanged(parent);
        }

        protected virtual void OnParentAmountChanged(IOrderViewModelBase parent)
        {
            this.ParentAmount = parent.Amount;
            this.UpdateStopLimitAmounts();
        }

        protected virtual void OnParentIsBuyChanged(IOrderViewModelBase parent)
        {
            // On knockout markets the attached side is forced to sell (IsBuy false) whatever the
            // parent's direction; Initialize does not check for knockout.
            if (parent.Market.IsKnockout)
                this.IsBuy = false;
            else
                this.IsBuy = !parent.IsBuy;
        }

        public virtual void UpdateStopLimitAmounts()
        {
            // Each row's disabled legs are refilled with whatever parent amount the enabled legs
            // leave unused.
            this.Models.Foreach(this.UpdateStopLimitQuantity);
            this.OnPropertyChanged(nameof(this.TotalLimitAmount), nameof(this.TotalLimitAmountValue), nameof(this.TotalStopAmountValue));
        }

        /// <summary>
        /// Replaces all rows with one row per if-done item, skipping knockout stops. It always
        /// leaves at least one row, marks the leg matching attachedOrderId as active and selects
        /// its row.
        /// </summary>
        public virtual void SetIfDone(IIfDone[] ifDone, int? attachedOrderId, decimal? attachedOrderPrice)
        {
            this.SelectedModel = null;
            this.Models.Clear();

            foreach (var ifDoneItem in ifDone)
            {
                if (ifDoneItem.Stop?.IsKnockoutStop == true)
                    continue;

                // Built with the same settings AddNewModel uses.
                var model = new StopLimitViewModel(this.Market, _dataFormatter, _propertyRegistry, this.LocalizationRegistry, this.EventAggregator, _price, _parentTriggerPrice, _isEntryOrder, this.CalculationsService, this.Settings, _attachedOrderStrategy, _moneyService)
                            {
                                IsBuy = this.IsBuy,
                                IsPositionOrders = this.IsPositionOrders,
                                ParentAmount = this.ParentAmount,
                                PriceForDistanceAway = this.PriceForDistanceAway,
                                ModelIndex = _stopLimitModelsCount++
                            };

                // Defaults are what the parent amount leaves after the rows added so far, never
                // below the market minimum size. With parent 10, earlier enabled stops of 7 and
                // minimum 1, the stop gets 3; a total of 10 gives 0, raised to 1. SetIfDone on the
                // row may then overwrite them.
                decimal minAmount = this.Market.MinSize;

                model.StopModel.QuantityModel.Value = Math.Max(minAmount, this.ParentAmount.GetValueOrDefault() - this.TotalStopAmount);
                model.LimitModel.QuantityModel.Value = Math.Max(minAmount, this.ParentAmount.GetValueOrDefault() - this.TotalLimitAmount);
                model.SetIfDone(ifDoneItem);

                // Added after the defaults are computed, so the totals above cover only earlier
                // items.
                this.Models.Add(model);
                this.AddModel(model);
            }

            // Covers an empty array and the case where every item was a knockout stop.
            if (this.Models.Count == 0)
                this.AddNewModel();

            if (attachedOrderId.HasValue)
            {
                var attachedOrderModel = this.Models.FirstOrDefault(e => e.HasOrder(attachedOrderId.Value));
                if (attachedOrderModel != null)
                {
                    // The stop leg is checked first; otherwise the limit leg is taken as the
                    // match, and a supplied price replaces its trigger price.
                    if (attachedOrderModel.StopModel != null && attachedOrderModel.StopModel.OrderId == attachedOrderId.Value)
                    {
                        attachedOrderModel.StopModel.IsActive = true;
                        if (attachedOrderPrice.HasValue)
                            attachedOrderModel.StopModel.TriggerPrice = attachedOrderPrice.Value;
                    }
                    else if (attachedOrderModel.LimitModel != null)
                    {
                        attachedOrderModel.LimitModel.IsActive = true;
                        if (attachedOrderPrice.HasValue)
                            attachedOrderModel.LimitModel.TriggerPrice = attachedOrderPrice.Value;
                    }

                    this.SelectedModel = attachedOrderModel;
                }
            }

            // If no attached order matched, the first row is selected.
            if (this.SelectedModel == null)
                this.SelectedModel = this.Models.FirstOrDefault();

            // Refreshes totals and the disabled-leg quantities once all rows exist.
            this.UpdateTotalAmountDependencies();
        }

        public void OnPriceChanged(PriceDTO price)
        {
            // Stored so rows created later start with this quote, not the one from Initialize.
            _price = price;
            this.Models.Foreach(p => p.OnPriceChanged(price));
        }

        public GatewayIfDoneDTO[] CreateGatewayIfDone()
        {
            // Union also drops duplicates, and only rows with data produce a DTO.
            return this.Models.Union(_removedModels)
                       .Where(model => model.HasData)
                       .Select(model => model.CreateGatewayIfDone())
                       .ToArray();
        }

        public GatewayIfDoneDTO[] CreateNfaGatewayIfDone()
        {
            return this.Models.Union(_removedModels)
                       .Where(model => model.HasData)
                       .Select(model => model.CreateNfaGatewayIfDone())
                       .ToArray();
        }

        /// <summary>
        /// Returns the guaranteed knockout stop first, then one DTO per current or removed row that
        /// has data.
        /// </summary>
        public GatewayIfDoneDTO[] CreateKnockoutGatewayIfDone(KnockoutOrderViewModel model)
        {
            // We are talking to API, but use Gateway DTO to return multiple objects
            var knockoutStopLoss = new GatewayIfDoneDTO()
            {
                Stop = new GatewayStopLimitOrderDTO
                {
                    Applicability = OrderApplicability.GoodForDay,
                    Direction = Market.KnockoutInfo.BullBear == BullBear.Bull ? OrderDirection.Buy : OrderDirection.Sell,
                    TriggerPrice = null,
                    TriggerLevelCalculationTypeId = (int)CalculationType.KnockoutLevel,
                    TriggerLevelCalculationValue = model.KnockoutLevel,
                    Quantity = model.QuantityModel.Value.GetValueOrDefault(),
                    OcoOrder = null,
                    ExpiryDateTimeUTC = null,
                    Guaranteed = true,
                    MarketId = this.Market.MarketId,
                    Type = OrderType.Stop,
                },
            };

            // The knockout stop stays at index 0, ahead of the ordinary stops and limits.
            List<GatewayIfDoneDTO> attachedOrders = new List<GatewayIfDoneDTO>() { knockoutStopLoss };

            var stopsAndLimits = this.Models.Union(_removedModels)
                                    .Where(sModel => sModel.HasData)
                                    .Select(sModel => sModel.CreateGatewayIfDone())
                                    .ToArray();
            attachedOrders.AddRange(stopsAndLimits);

            return attachedOrders.ToArray();
        }

        public ApiIfDoneDTO[] CreateApiIfDone()
        {
            return this.Models.Union(_removedModels)
                       .Where(model => model.HasData)
                       .Select(model => model.CreateApiIfDone())
                       .ToArray();
        }

        public void RaiseCollapsedChanged()
        {
            // The event is raised before the property notification.
            this.IsCollapsedChanged?.Invoke(this, EventArgs.Empty);

            this.OnPropertyChanged(nameof(IsCollapsed));
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // Re-reads the localized title when the language changes.
            this.Title = this.GetString(TitleKey);
        }

        protected override void OnChildModelValidityChanged(object sender, EventArgs e)
        {
            base.OnChildModelValidityChanged(sender, e);
            // Row changes can change HasData, which IsRemoveAllEnabled reads.
            this.RemoveAllCommand.RaiseCanExecuteChanged();
        }

        protected virtual void OnModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateTotalAmountDependencies();
            this.RemoveAllCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises change notifications for both leg totals and their validity, re-queries Add, then
        /// refills the disabled legs.
        /// </summary>
        private void UpdateTotalAmountDependencies()
        {
            this.OnPropertyChanged(nameof(this.TotalLimitAmount), nameof(this.TotalLimitAmountValue), nameof(this.IsTotalLimitAmountValid));
            this.OnPropertyChanged(nameof(this.TotalStopAmount), nameof(this.TotalStopAmountValue), nameof(this.IsTotalStopAmountValid));

            this.AddCommand.RaiseCanExecuteChanged();
            this.UpdateStopLimitAmounts();
        }

        protected override void OnChildModelAmountAmountChanged(object sender, EventArgs e)
        {
            base.OnChildModelAmountAmountChanged(sender, e);
            // A quantity edit in any row changes the totals, so dependent values are refreshed.
            this.UpdateTotalAmountDependencies();
        }

        private void OnAddCommand()
        {
            this.AddNewModel();
        }

        private bool CanAddCommand()
        {
            // Uses the same comparisons as the validity flags, so a total exactly equal to the
            // parent amount still allows adding.
            return this.TotalLimitAmount <= this.ParentAmount.GetValueOrDefault() &&
                   this.TotalStopAmount <= this.ParentAmount.GetValueOrDefault();
        }

        internal StopLimitViewModel AddNewModel()
        {
            var model = new StopLimitViewModel(this.Market, _dataFormatter, _propertyRegistry, this.LocalizationRegistry, this.EventAggregator, _price, _parentTriggerPrice, _isEntryOrder, this.CalculationsService, this.Settings, _attachedOrderStrategy, _moneyService)
                        {
                            IsBuy = this.IsBuy,
                            IsPositionOrders = this.IsPositionOrders,
                            ParentAmount = this.ParentAmount,
                            PriceForDistanceAway = this.PriceForDistanceAway,
                            ModelIndex = _stopLimitModelsCount++
                        };

            var minSize = this.Market.MinSize;
            // Same minimum-size floor as in SetIfDone: each new leg defaults to the remaining
            // amount.
            model.StopModel.QuantityModel.Value = Math.Max(minSize, this.ParentAmount.GetValueOrDefault() - this.TotalStopAmount);
            model.LimitModel.QuantityModel.Value = Math.Max(minSize, this.ParentAmount.GetValueOrDefault() - this.TotalLimitAmount);
            model.PropertyChanged += this.OnStopLimitViewModelPropertyChanged;
            // The instance returned by AddModel is the one stored in Models.
            this.Models.Add(this.AddModel(model));

            // A newly added row becomes the selected one.
            this.SelectedModel = model;

            return model;
        }

        private void OnStopLimitViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards only a change whose name equals the type name.
            if (e.PropertyName == nameof(StopLimitViewModel))
                this.OnPropertyChanged(nameof(StopLimitViewModel));
        }

        private void UpdateStopLimitQuantity(StopLimitViewModel stopLimitViewModel)
        {
            // Stop legs are measured against the stop total and limit legs against the limit
            // total.
            this.UpdateStopLimitQuantity(stopLimitViewModel.StopModel, this.TotalStopAmount);
            this.UpdateStopLimitQuantity(stopLimitViewModel.LimitModel, this.TotalLimitAmount);
        }

        protected virtual void UpdateStopLimitQuantity(AttachedOrderSettingsViewModel attachedModel, decimal totalValue)
        {
            // Enabled legs keep the quantity the user entered; only disabled legs are recomputed.
            if (attachedModel.IsEnabled)
                return;

            // Totals count enabled legs only, so with parent 10 and enabled stops of 4 a disabled
            // stop leg shows 6. A negative or null result (null parent amount) becomes 0.
            var calculatedValue = this.ParentAmount - totalValue;
            if (!(calculatedValue >= 0))
                calculatedValue = 0;

            attachedModel.QuantityModel.Value = calculatedValue;
        }

        private void OnRemoveAll()
        {
            // Nothing is removed if the user declines.
            if (!_interactionService.ShowConfirmationBoxForKey(ConfirmationKey))
                return;

            // Rows are unregistered, and archived if they have data, before the collection is
            // cleared.
            this.Models.Foreach(this.RemoveStopLimitModel);

            this.Models.Clear();

            // A fresh empty row replaces the cleared list.
            this.AddNewModel();
        }

        private void OnRemove(StopLimitViewModel stopLimit)
        {
            this.RemoveStopLimitModel(stopLimit);

            this.Models.Remove(stopLimit);

            // The list never stays empty; an empty row takes the removed one's place.
            if (!this.Models.Any())
                this.AddNewModel();
        }

        private void RemoveStopLimitModel(StopLimitViewModel model)
        {
            this.RemoveModel(model);
            // Rows without data are simply dropped; rows with data are disabled and archived so
            // the Create methods still include them.
            if (!model.HasData)
                return;

            model.StopModel.IsEnabled = false;
            model.LimitModel.IsEnabled = false;
            _removedModels.Add(model);
        }

        public void OnOrderFormSettingsChanged(OrderFormSettings settings)
        {
            // Only the Add button visibility is refreshed here.
            this.Settings = settings;
            this.OnPropertyChanged(nameof(IsAddStopLimitButtonVisible));
        }
    }
}
