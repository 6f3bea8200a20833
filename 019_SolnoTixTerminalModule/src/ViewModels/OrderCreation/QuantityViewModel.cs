/*
 * Holds and validates the order amount for an order form. Value is a nullable decimal that must
 * lie between Min and Max while IsEnabled is true. Its setter also refreshes the formatted
 * ValueText and raises validity and amount-changed notifications. Min and Max fall back to the
 * market's limits unless they are set explicitly. The min, max and pick commands round the chosen
 * value to the amount format's decimals and pull it back into range. SetMarket must run before any
 * market-based property is read. It also loads the default trade amounts, which are reloaded
 * whenever global settings change.
 */
using System;
using System.Linq;
using GALVENO.UI.Interfaces;
using IxneDor.Collections;
using IxneDor.Core;
using GALVENO.UI.Commands;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using Prism.Events;
using System.Globalization;
using IxneDor.Business.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class QuantityViewModel : AmountAwareViewModel
    {
        #region private constants

        /// <summary>
        /// Message keys returned by the indexer for a missing amount and an out-of-range amount.
        /// </summary>
        private const string EmptyErrorKey = "MarketOrder_AmountEmpty_Error";
        private const string OutOfRangeKey = "OrderEntry_Amount_OutOfRange";

        #endregion

        #region private fields

        private readonly IDataFormatter _dataFormatter;
        private readonly IPropertyRegistry _propertyRegistry;

        private bool _isEnabled;
        private ItemModel<decimal>[] _defaultTradeAmounts;
        /// <summary>
        /// Null means Max is derived from the market's size limits.
        /// </summary>
        private decimal? _max;
        /// <summary>
        /// Null means Min falls back to Market.MinSize.
        /// </summary>
        private decimal? _min;
        private decimal? _value;
        private bool _isDropDownOpen;
        private string _valueText;

        #endregion

        #region public properties

        /// <summary>
        /// While disabled, IsValid and the indexer skip the amount checks. Toggling it re-raises
        /// Value so bindings re-query its error text.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (Set(ref _isEnabled, value, RaiseValidityChanged))
                {
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public ItemModel<decimal>[] DefaultTradeAmounts
        {
            get { return _defaultTradeAmounts; }
            private set
            {
                if (Set(ref _defaultTradeAmounts, value))
                {
                    OnPropertyChanged(nameof(EnableDefaultTradeAmounts));
                }
            }
        }

        /// <summary>
        /// Re-evaluated whenever DefaultTradeAmounts is replaced, through the notification in its
        /// setter.
        /// </summary>
        public bool EnableDefaultTradeAmounts => !DefaultTradeAmounts.IsEmpty();

        public NumberFormatInfo AmountFormatInfo => _dataFormatter.GetAmountEditFormat(Market.ProductType);

        public string AmountDisplayFormatString => _dataFormatter.GetAmountDisplayFormatString(Market.ProductType);

        public string AmountEditFormatString => _dataFormatter.GetAmountEditFormatString(Market.ProductType);

        public decimal AmountIncrement => Market.AmountIncrement;

        /// <summary>
        /// Setting an override raises validity and refreshes Value and MaxValue, so the range error
        /// and the hint are updated.
        /// </summary>
        public decimal Max
        {
            set
            {
                if (Set(ref _max, value, RaiseValidityChanged))
                {
                    OnPropertyChanged(nameof(Value), nameof(MaxValue));
                }
            }
            get
            {
                if (_max.HasValue)
                {
                    return _max.Value;
                }

                // With equal long and short limits that shared limit is used; otherwise the
                // market's MaxSize is used, and with no limit, decimal.MaxValue. Example: long 100
                // and short 100 give 100, while long 100 and short 50 give MaxSize.
                var longSize = Market.MaxLongSize;
                var shortSize = Market.MaxShortSize;
                var max = longSize == shortSize ? Market.MaxLongSize : Market.MaxSize;
                return max ?? decimal.MaxValue;
            }
        }

        public string MaxValue => "<= " + _dataFormatter.FormatAmount(Max);

        /// <summary>
        /// Unlike Max, setting Min raises no notifications and does not re-run validation.
        /// </summary>
        public decimal Min
        {
            get
            {
                var min = _min;
                return min ?? Market.MinSize;
            }
            set { _min = value; }
        }

        /// <summary>
        /// The hint prefers WebMinSize when the market has one, while validation always uses Min.
        /// </summary>
        public string MinValue => " >= " + _dataFormatter.FormatAmount(Market.WebMinSize ?? Min);

        /// <summary>
        /// ValueText is refreshed on every assignment: the formatted amount, or an empty string for
        /// null.
        /// </summary>
        public decimal? Value
        {
            get { return _value; }
            set
            {
                Set(ref _value, value, OnValueChanged);
                ValueText = value.HasValue ? _dataFormatter.FormatAmount(value.Value) : string.Empty;
            }
        }

        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
            set { Set(ref _isDropDownOpen, value); }
        }

        public string ValueText
        {
            get { return _valueText; }
            private set { Set(ref _valueText, value); }
        }

        /// <summary>
        /// Both bounds are inclusive. Example: with Min 1 and Max 10, a value of 10 is valid, 10.5
        /// is not, and null is never valid while enabled.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (!IsEnabled)
                {
                    return base.IsValid;
                }

                if (Value == null)
                {
                    return false;
                }

                if (Value < Min)
                {
                    return false;
                }

                if (Value > Max)
                {
                    return false;
                }

                return base.IsValid;
            }
        }

        /// <summary>
        /// Only the Value column gets its own checks. Below Min and above Max share one message
        /// key.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (!IsEnabled)
                {
                    return base[columnName];
                }

                if (columnName == nameof(Value))
                {
                    if (Value == null)
                    {
                        return GetString(EmptyErrorKey);
                    }

                    if (Value < Min)
                    {
                        return GetString(OutOfRangeKey);
                    }

                    if (Value > Max)
                    {
                        return GetString(OutOfRangeKey);
                    }
                }

                return base[columnName];
            }
        }

        public IDelegateCommand SetMaxValueCommand { get; }
        public IDelegateCommand SetMinValueCommand { get; }
        public IDelegateCommand<decimal?> SetValueCommand { get; }

        #endregion public properties

        #region constructor

        /// <summary>
        /// The command handlers and both event subscriptions are set up here, and OnClose releases
        /// the subscriptions.
        /// </summary>
        public QuantityViewModel(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _isEnabled = true;
            _dataFormatter = dataFormatter;
            _propertyRegistry = propertyRegistry;

            SetMaxValueCommand = new DelegateCommandEx(OnSetMaxValueCommand);
            SetMinValueCommand = new DelegateCommandEx(OnSetMinValueCommand);
            SetValueCommand = new DelegateCommandEx<decimal?>(OnSetValueCommand);

            eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent);
            eventAggregator.GetEvent<MarketInformationChangedEvent>().Subscribe(OnMarketChanged);
        }

        #endregion constructor

        #region public methods

        /// <summary>
        /// Market must be assigned before the notifications and the default-amount lookup, which
        /// both read it.
        /// </summary>
        public void SetMarket(ApiMarketInformationDTO market)
        {
            Market = market;
            OnMarketChanged();
            SetDefaultAmounts();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Re-raising Value makes bindings fetch the error text again in the new language.
            OnPropertyChanged(nameof(Value));
        }

        #endregion public methods

        #region overridden methods

        public override void OnClose()
        {
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChangedEvent);
            EventAggregator.GetEvent<MarketInformationChangedEvent>().Unsubscribe(OnMarketChanged);
            base.OnClose();
        }

        #endregion overridden methods

        #region private methods

        private void OnValueChanged()
        {
            RaiseValidityChanged();
            RaiseAmountChanged();
        }

        /// <summary>
        /// Handles market updates by id. It reacts only when the current market is in the list and
        /// is ignored before a market is set.
        /// </summary>
        private void OnMarketChanged(int[] marketIds)
        {
            if (Market != null && marketIds.Contains(Market.MarketId))
            {
                OnMarketChanged();
            }
        }

        private void OnMarketChanged()
        {
            OnPropertyChanged(nameof(Min), nameof(MinValue), nameof(Max), nameof(MaxValue));
        }

        /// <summary>
        /// A null choice clears the amount; any other value is rounded and put back in range. The
        /// explicit notification fires even when the drop-down was already closed.
        /// </summary>
        private void OnSetValueCommand(decimal? value)
        {
            Value = value is decimal ? (decimal?)CorrectAmount((decimal)value) : null;
            IsDropDownOpen = false;
            OnPropertyChanged(nameof(IsDropDownOpen));
        }

        private void OnSetMaxValueCommand()
        {
            Value = CorrectAmount(Max);
        }

        private void OnSetMinValueCommand()
        {
            Value = CorrectAmount(Min);
        }

        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            SetDefaultAmounts();
        }

        /// <summary>
        /// Rounds to the format's decimal places with decimal.Round, which rounds halves to even,
        /// so 2.345 gives 2.34. A value outside the range snaps inward at that precision. With 2
        /// digits, a Min of 5.001 gives ceiling(500.1)/100 = 5.01, and a Max of 12.349 gives
        /// floor(1234.9)/100 = 12.34.
        /// </summary>
        private decimal CorrectAmount(decimal amount)
        {
            var value = decimal.Round(amount, AmountFormatInfo.NumberDecimalDigits);
            var stepMultiplier = (decimal)Math.Pow(10, AmountFormatInfo.NumberDecimalDigits);

            if (value < Min)
            {
                return Math.Ceiling(Min * stepMultiplier) / stepMultiplier;
            }

            if (value > Max)
            {
                return Math.Floor(Max * stepMultiplier) / stepMultiplier;
            }

            return value;
        }

        /// <summary>
        /// Each default amount becomes an item with its formatted label and raw value for the
        /// drop-down.
        /// </summary>
        private void SetDefaultAmounts()
        {
            DefaultTradeAmounts = _propertyRegistry.GetDefaultTradeAmounts(Market).Select(item => new ItemModel<decimal>(_dataFormatter.FormatAmount(item), item)).ToArray();
        }
        #endregion private methods
    }
}
