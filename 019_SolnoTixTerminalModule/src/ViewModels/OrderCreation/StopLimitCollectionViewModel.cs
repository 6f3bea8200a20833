/*
 * Keeps a list of paired stop and limit rows that attach to a parent order, and passes the
 * parent's side, amount, trigger price, quote and position flag down to every row. It sums the
 * quantities of the enabled stop parts and of the enabled limit parts, and checks each sum against
 * the parent amount. Disabled parts are refilled with whatever quantity is left over. A removed
 * row that still holds data is disabled and kept aside, so the two outgoing if-done arrays still
 * include it. SetIfDone rebuilds the rows from existing orders, and an account change can disable
 * the whole collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using System.Linq;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Child rows are registered with the base class through AddModel and RemoveModel. The base
    /// class's child amount and validity callbacks are overridden further down to refresh the
    /// totals and the command states.
    /// </summary>
    public class StopLimitCollectionViewModel : AmountAwareViewModel
    {
        /// <summary>
        /// Resource key for the prompt that OnRemoveAll shows before it clears every row.
        /// </summary>
        private const string ConfirmationKey = "MultipleOrder_AttachedOrders_RemovalConfirmation";

        private static readonly string SelectedModelPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.SelectedModel);
        private static readonly string TotalLimitAmountPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.TotalLimitAmount);
        private static readonly string TotalLimitAmountValuePropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.TotalLimitAmountValue);
        private static readonly string TotalStopAmountPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.TotalStopAmount);
        private static readonly string TotalStopAmountValuePropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.TotalStopAmountValue);
        private static readonly string ParentAmountPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.ParentAmount);
        internal static readonly string IsTotalLimitAmountValidPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.IsTotalLimitAmountValid);
        internal static readonly string IsTotalStopAmountValidPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.IsTotalStopAmountValid);
        private static readonly string ParentTriggerPricePropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.ParentTriggerPrice);
        private static readonly string IsPositionOrdersPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.IsPositionOrders);
        private static readonly string IsBuyPropertyName = PropertyName.For<StopLimitViewModel>(p => p.IsBuy);
        private static readonly string ParentAmountTextPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.ParentAmountText);
        private static readonly string IsCollapsedPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.IsCollapsed);
        internal static readonly string IsEnabledPropertyName = PropertyName.For<StopLimitCollectionViewModel>(p => p.IsEnabled);

        public bool IsExpanderButtonHidden { get; set; }
        /// <summary>
        /// The getter inverts the persisted IsExpandedStopLimitCollection setting. The setter
        /// stores !value || !IsEnabled, so while the collection is disabled the stored flag is
        /// always true and the getter reads false. For example, value true with IsEnabled true
        /// stores false, and IsCollapsed then reads true.
        /// </summary>
        public bool IsCollapsed { get { return !_propertyRegistry.Properties.GlobalSettings.IsExpandedStopLimitCollection; } set { 
            _propertyRegistry.Properties.GlobalSettings.IsExpandedStopLimitCollection = !value || !IsEnabled;
            RaiseCollapsedChanged();
        } }
        /// <summary>
        /// Raised by RaiseCollapsedChanged, just before the IsCollapsed property notification.
        /// </summary>
        public event EventHandler IsCollapsedChanged;

        /// <summary>
        /// Removed rows that had data. Both of their parts are disabled, and they are still merged
        /// into the result of CreateGatewayIfDone and CreateApiIfDone.
        /// </summary>
        private readonly IList<StopLimitViewModel> _removedModels = new List<StopLimitViewModel>();
        private readonly bool _isEntryOrder;
        private readonly ISessionManager _sessionManager;
        private readonly ITradingCalculationsService _calculationsService;
        private readonly IDataFormatter _dataFormatter;
        private readonly IInteractionService _interactionService;
        private readonly IPropertyRegistry _propertyRegistry;

        /// <summary>
        /// Latest quote. New rows are built from it, and OnPriceChanged replaces it.
        /// </summary>
        private PriceDTO _price;
        private bool _isPositionOrders;
        private decimal? _parentTriggerPrice;
        private decimal? _priceForDistanceAway;
        private string _parentAmountText;
        private StopLimitViewModel _selectedModel;
        private decimal? _parentAmount;
        private bool _isEnabled;
        private bool _isBuy;

        public StopLimitCollectionViewModel(
            ApiMarketInformationDTO market,
            IDataFormatter dataFormatter,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            PriceDTO quote, 
            decimal? parentTriggerPrice,
            bool isEntryOrder,
            IEventAggregator eventAggregator,
            [NotNull] ISessionManager sessionManager,
            ITradingCalculationsService calculationsService) : base(localizationRegistry, eventAggregator, market)
        {
            // The guards throw before any field is assigned, so a failed construction leaves no
            // half-built state.
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }
            if (interactionService == null)
            {
                throw new ArgumentNullException("interactionService");
            }
            if (sessionManager == null)
            {
                throw new ArgumentNullException("sessionManager");
            }
            _dataFormatter = dataFormatter;
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;
            _price = quote;
            _parentTriggerPrice = parentTriggerPrice;
            _isEntryOrder = isEntryOrder;
            _sessionManager = sessionManager;
            _calculationsService = calculationsService;

            // Add can execute only while neither total exceeds the parent amount, with a null
            // parent counted as 0. With a parent of 10000, a stop total of exactly 10000 still
            // allows Add, but 12000 disables it.
            AddCommand = new DelegateCommandEx(() => AddNewModel(), () => TotalLimitAmount <= (ParentAmount ?? 0) && TotalStopAmount <= (ParentAmount ?? 0));
            RemoveCommand = new DelegateCommandEx<StopLimitViewModel>(OnRemove);
            RemoveAllCommand = new DelegateCommandEx(OnRemoveAll, () => IsRemoveAllEnabled);

            // The handler is attached before any row exists, so every later add, remove or clear
            // refreshes the totals and the Remove All state.
            Models = new ObservableCollection<StopLimitViewModel>();
            Models.CollectionChanged += OnModelsCollectionChanged;
            // NFA-enabled accounts start disabled. Because the IsEnabled setter also notifies
            // IsCollapsed, the expander binding re-reads that value too.
            IsEnabled = !_sessionManager.ActiveClientAccount.IsNfaEnabledClient;

            eventAggregator.GetEvent<AccountChangingEvent>().Subscribe(OnAccountChangingEvent);
        }

        public void UpdateInactiveStopLimitAmounts()
        {
            Models.Foreach(UpdateInactiveStopLimit);
        }

        /// <summary>
        /// Builds a row that copies the current parent settings. ModelIndex comes from a counter
        /// that only ever increments, so indexes are not reused after rows are cleared. Each
        /// quantity defaults to the parent amount minus the matching total, raised to at least the
        /// market minimum size. For example, with a parent of 10000, a stop total of 7000 and a
        /// minimum of 1000, the stop quantity is 3000. If the total is already 10000, the stop
        /// quantity becomes 1000.
        /// </summary>
        public StopLimitViewModel AddNewModel()
        {
            var viewModel = new StopLimitViewModel(Market, _dataFormatter, _propertyRegistry, LocalizationRegistry, 
                EventAggregator, _price, _parentTriggerPrice, _isEntryOrder, _sessionManager, _calculationsService)
            {
                IsBuy = IsBuy,
                IsPositionOrders = IsPositionOrders,
                ParentAmount = ParentAmount,
                PriceForDistanceAway = PriceForDistanceAway,
                ModelIndex = _stopLimitModelsCount++
            };
            // WebMinSize is used when it is set; otherwise DefaultMinSize applies.
            var minSize = Market.WebMinSize ?? Market.DefaultMinSize;
            viewModel.StopModel.QuantityModel.Value = Math.Max(minSize, (ParentAmount ?? 0) - TotalStopAmount);
            viewModel.LimitModel.QuantityModel.Value = Math.Max(minSize, (ParentAmount ?? 0) - TotalLimitAmount);

            // The row is registered with the base class before it is added. The Add then fires
            // OnModelsCollectionChanged, which recomputes the totals with the new row included.
            AddModel(viewModel);
            Models.Add(viewModel);
            SelectedModel = viewModel;

            return viewModel;
        }

        private int _stopLimitModelsCount;
        /// <summary>
        /// Rebuilds the rows from existing attached orders, one row per entry. If attacherOrderId
        /// is given, the part carrying that order is marked active, receives the supplied price and
        /// is selected.
        /// </summary>
        public void SetIfDone(IIfDone[] ifDone, int? attacherOrderId, decimal? attacherOrderPrice)
        {
            // Clear raises a reset notification, so the totals are recomputed while the collection
            // is empty.
            Models.Clear();

            // View model contains stop and limit parts
            foreach (var ifDoneForEdit in ifDone)
            {
                var viewModel = AddNewModel();
                viewModel.SetIfDone(ifDoneForEdit);
            }

            // An empty ifDone array still leaves one blank row to edit.
            if (Models.Count == 0)
            {
                AddNewModel();
            }

            if (attacherOrderId.HasValue)
            {
                var viewModel = Models.FirstOrDefault(e => e.HasOrder(attacherOrderId.Value));
                if (viewModel != null)
                {
                    // The stop part is tested first by order id. Any other match found by HasOrder
                    // is treated as the limit part.
                    if (viewModel.StopModel != null && viewModel.StopModel.OrderId == attacherOrderId && viewModel.StopModel.OrderId != null)
                    {
                        viewModel.StopModel.IsActive = true;
                        if (attacherOrderPrice != null)
                        {
                            viewModel.StopModel.TriggerPrice = attacherOrderPrice.Value;
                        }
                    }
                    else if (viewModel.LimitModel != null)
                    {
                        viewModel.LimitModel.IsActive = true;                   
                        if (attacherOrderPrice != null)
                        {
                            viewModel.LimitModel.TriggerPrice = attacherOrderPrice.Value;
                        }
                    }

                    SelectedModel = viewModel;
                }
            }

            if (SelectedModel == null && Models.Count > 1)
            {
                SelectedModel = Models[0];
            }

            // Each row's SetIfDone runs after the row has been added, so its quantities may have
            // changed since the collection-change refresh. This final pass brings the totals and
            // inactive amounts up to date.
            UpdateTotalAmountDependencies();
        }

        /// <summary>
        /// The quote is stored for rows created later and forwarded to every existing row.
        /// </summary>
        public void OnPriceChanged(PriceDTO price)
        {
            _price = price;

            Models.Foreach(p => p.OnPriceChanged(price));
        }

        public bool IsPositionOrders
        {
            get { return _isPositionOrders; }
            set
            {
                // The flag is propagated to every row even when the value is unchanged.
                Set(ref _isPositionOrders, value, IsPositionOrdersPropertyName);

                Models.Foreach(p=>p.IsPositionOrders = value);
            }
        }

        public decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set
            {
                Set(ref _parentTriggerPrice, value, ParentTriggerPricePropertyName);

                Models.Foreach(p => p.ParentTriggerPrice = value);
            }
        }

        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            set
            {
                // No property notification is raised here; the value is only kept for new rows and
                // pushed to the existing ones.
                _priceForDistanceAway = value;

                Models.Foreach(p => p.PriceForDistanceAway = value);
            }
        }

        public decimal? ParentAmount
        {
            get
            {
                return _parentAmount;
            }

            set
            {
                // Both validity properties are notified along with the amount, because they
                // compare each total against this value.
                Set(ref _parentAmount, value, ParentAmountPropertyName, IsTotalLimitAmountValidPropertyName, IsTotalStopAmountValidPropertyName);
                // The formatted text is cached here and is an empty string when the amount is
                // null. ParentAmountText only returns this cache.
                Set(ref _parentAmountText, value.HasValue ? _dataFormatter.FormatAmount(value.Value) : String.Empty, ParentAmountTextPropertyName);
                
                Models.Foreach(p => p.ParentAmount = value);

                // The Add command's condition reads ParentAmount, so it has to be re-evaluated
                // after every change.
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        public string ParentAmountText
        {
            get { return _parentAmountText; }
        }

        public StopLimitViewModel SelectedModel
        {
            get { return _selectedModel; }
            set
            {
                Set(ref _selectedModel, value, SelectedModelPropertyName);
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            private set
            {
                // IsCollapsed is notified together with IsEnabled so that bindings re-read the
                // expander state.
                Set(ref _isEnabled, value, IsEnabledPropertyName, IsCollapsedPropertyName);
            }
        }

        public ObservableCollection<StopLimitViewModel> Models { get; private set; }

        public decimal TotalLimitAmount
        {
            get
            {
                // Recomputed on every read. Only enabled limit parts count, and a null quantity
                // counts as 0.
                return Models.Where(p => p.LimitModel.IsEnabled).Sum(p => p.LimitModel.QuantityModel.Value ?? 0);
            }
        }

        /// <summary>
        /// The collection is valid only if the base rules hold and neither total exceeds the parent
        /// amount.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && IsTotalStopAmountValid && IsTotalLimitAmountValid;
            }
        }

        public bool IsTotalLimitAmountValid
        {
            get
            {
                // A null parent counts as 0, so any enabled limit quantity above zero makes this
                // false.
                return TotalLimitAmount <= (ParentAmount ?? 0);
            }
        }

        public string TotalLimitAmountValue
        {
            get { return _dataFormatter.FormatAmount(TotalLimitAmount); }
        }

        public decimal TotalStopAmount
        {
            get
            {
                // Same rule as TotalLimitAmount, applied to the enabled stop parts.
                return Models.Where(p => p.StopModel.IsEnabled).Sum(p => p.StopModel.QuantityModel.Value ?? 0);
            }
        }

        public bool IsTotalStopAmountValid
        {
            get
            {
                return TotalStopAmount <= (ParentAmount ?? 0);
            }
        }

        public string TotalStopAmountValue
        {
            get { return _dataFormatter.FormatAmount(TotalStopAmount); }
        }


        public bool IsAddStopLimitButtonVisible
        {
            get
            {
                // The button is shown when no server settings are loaded, or when the user is not
                // flagged as MT4.
                return _sessionManager.ServerSettings == null || _sessionManager.ServerSettings.IsMT4User == false;
            }
        }

        public IDelegateCommand AddCommand { get; private set; }
        public IDelegateCommand<StopLimitViewModel> RemoveCommand { get; private set; }
        public IDelegateCommand RemoveAllCommand { get; private set; }

        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value, IsBuyPropertyName);

                Models.Foreach(p => p.IsBuy = value);
            }
        }

        /// <summary>
        /// Remove All is available with two or more rows, or with a single row that holds data. A
        /// lone blank row leaves it disabled.
        /// </summary>
        private bool IsRemoveAllEnabled
        {
            get
            {
                if (Models.Count > 1)
                {
                    return true;
                }
                return Models.Any() && Models.First().HasData;
            }
        }

        #region Event Handlers
        /// <summary>
        /// A child's validity change re-evaluates Remove All, because IsRemoveAllEnabled reads the
        /// HasData state of the rows.
        /// </summary>
        protected override void OnChildModelValidityChanged(object sender, EventArgs e)
        {
            base.OnChildModelValidityChanged(sender, e);
            RemoveAllCommand.RaiseCanExecuteChanged();
        }

        private void OnModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateTotalAmountDependencies();

            RemoveAllCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// First the totals, formatted values and validity flags are notified and Add is
        /// re-evaluated, then the inactive parts are refilled. Inactive parts are not counted in
        /// the totals, so refilling them does not shift the sums used here.
        /// </summary>
        private void UpdateTotalAmountDependencies()
        {
            OnPropertyChanged(TotalLimitAmountPropertyName, TotalLimitAmountValuePropertyName, IsTotalLimitAmountValidPropertyName,
                              TotalStopAmountPropertyName, TotalStopAmountValuePropertyName, IsTotalStopAmountValidPropertyName);

            AddCommand.RaiseCanExecuteChanged();

            UpdateInactiveStopLimitAmounts();
        }

        /// <summary>
        /// Any change to a child's amount can move a total, so every dependent value is refreshed.
        /// </summary>
        protected override void OnChildModelAmountAmountChanged(object sender, EventArgs e)
        {
            base.OnChildModelAmountAmountChanged(sender, e);
            UpdateTotalAmountDependencies();
        }
        #endregion


        /// <summary>
        /// The stop part is filled against the stop total and the limit part against the limit
        /// total.
        /// </summary>
        private void UpdateInactiveStopLimit(StopLimitViewModel stopLimitViewModel)
        {
            UpdateInactiveStopLimit(stopLimitViewModel.StopModel, TotalStopAmount);
            UpdateInactiveStopLimit(stopLimitViewModel.LimitModel, TotalLimitAmount);
        }

        private void UpdateInactiveStopLimit(AttachedOrderSettingsViewModel attachedModel, decimal totalValue)
        {
            if (attachedModel.IsEnabled)
            {
                return;
            }

            // An enabled part is left untouched. A disabled part gets the parent amount minus the
            // total, floored at 0, and gets 0 when the parent amount is null. A parent of 10000
            // with a total of 4000 gives 6000; a total of 12000 gives 0.
            attachedModel.QuantityModel.Value = ParentAmount - totalValue >= 0 && ParentAmount != null ? ParentAmount - totalValue : 0;
        }


        private void OnRemoveAll()
        {
            // Nothing changes if the user declines the confirmation.
            if (!_interactionService.ShowConfirmationBoxForKey(ConfirmationKey))
            {
                return;
            }

            // RemoveStopLimitModel does not modify Models, so the collection can be enumerated
            // before it is cleared.
            Models.Foreach(RemoveStopLimitModel);

            Models.Clear();

            // A fresh blank row replaces the removed ones, so the list is never left empty.
            AddNewModel();
        }

        /// <summary>
        /// Unlike Remove All, this removes a single row without any confirmation and still keeps at
        /// least one row.
        /// </summary>
        private void OnRemove(StopLimitViewModel obj)
        {
            RemoveStopLimitModel(obj);

            Models.Remove(obj);

            if (!Models.Any())
            {
                AddNewModel();
            }
        }

        private void RemoveStopLimitModel(StopLimitViewModel model)
        {
            // The row is always unregistered from the base class. Only rows with data are kept
            // afterwards.
            RemoveModel(model);

            if (!model.HasData)
            {
                return;
            }

            // Both parts are disabled so the row no longer counts toward the totals. It is kept so
            // that it still appears in the outgoing if-done arrays.
            model.StopModel.IsEnabled = false;
            model.LimitModel.IsEnabled = false;

            _removedModels.Add(model);
        }

        private void OnAccountChangingEvent(AccountChangingEventArgs obj)
        {
            // Return yields false when there is no active account, which leaves the collection
            // enabled.
            IsEnabled = !_sessionManager.ActiveClientAccount.Return(e => e.IsNfaEnabledClient, false);

            if (!IsEnabled)
            {
                // A disabled collection holds no rows and no selection.
                Models.Clear();
                SelectedModel = null;
            }
        }

        public GatewayIfDoneDTO[] CreateGatewayIfDone()
        {
            // Current rows and removed rows are merged, Union drops duplicates, and rows without
            // data are skipped.
            return Models.Union(_removedModels).Where(model => model.HasData).Select(model=>model.CreateGatewayIfDone()).ToArray();
        }

        public ApiIfDoneDTO[] CreateApiIfDone(OrderApplicability applicability, DateTime? expiryDate)
        {
            // Same merge and filter as CreateGatewayIfDone; the applicability and expiry date are
            // passed to each row.
            return Models.Union(_removedModels).Where(model => model.HasData).Select(model => model.CreateApiIfDone(applicability, expiryDate)).ToArray();
        }

        public void RaiseCollapsedChanged()
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot make the invocation fail.
            var handle = IsCollapsedChanged;
            if (handle != null)
            {
                handle(this, EventArgs.Empty);
            }
            OnPropertyChanged(IsCollapsedPropertyName);
        }
    }
}
