/*
 * Collects the settings for an order triggered by an indicator: indicator, output, trigger value,
 * direction and amount for one instrument. Initialize supplies the instrument and the starting
 * values. The Amount, TriggerValue and IsBuy setters re-query the submit command, so CanSubmit
 * follows IsValid as the user edits. The IDataErrorInfo indexer gives a per-field message for
 * binding. Submitting only sets DialogResult and leaves the chosen values on the properties.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using IxneDor.Interfaces.Localization;
    using SolnoTix;
    using GALVENO.UI.ViewModels.Dialogs;
    using SolnoTix.Algo.Core.Interfaces;
    using Prism.Events;


    public class IndicatorOrderViewModel : DialogViewModel, IDataErrorInfo
    {
        #region Private Fields

        private const string DialogTitleKey = "IndicatorOrderDialog_Title";
        internal const string BuyKey = "MarketOrder_Direction_Buy";
        internal const string SellKey = "MarketOrder_Direction_Sell";
        internal const string AmountEmptyErrorKey = "MarketOrder_AmountEmpty_Error";
        internal const string AmountOutOfRangeErrorKey = "OrderEntry_Amount_OutOfRange";
        internal const string TriggerPriceEmptyErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";

        /// <summary>
        /// Null until Initialize runs, so the amount format properties return null and
        /// AmountIncrement returns zero before then.
        /// </summary>
        private Business.Instruments.IInstrumentViewModel _instrument;
        private decimal? _amount;
        private IIndicatorAdapter _selectedIndicator;
        private IOutput _selectedOutput;
        private decimal? _triggerValue;
        private bool _isBuy;
        private bool _isKnockoutMarket;
        #endregion

        #region Protected Properties

        protected override string KeyTitle => DialogTitleKey;

        #endregion

        #region Public Properties
        public decimal? Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public NumberFormatInfo AmountFormatInfo
        {
            get { return _instrument?.AmountFormatInfo; }
        }

        public string AmountEditFormatString
        {
            get { return _instrument?.AmountEditFormatString; }
        }

        public string AmountDisplayFormatString
        {
            get { return _instrument?.AmountDisplayFormatString; }
        }

        public decimal AmountIncrement
        {
            get { return _instrument?.Market.AmountIncrement ?? decimal.Zero; }
        }

        public NumberFormatInfo TriggerPriceFormatInfo { get; private set; }

        public decimal TriggerPriceIncrement { get; private set; }

        public string InstrumentName { get; private set; }

        public BooleanItemModel[] OrderDirections { get; }

        public IIndicatorAdapter[] Indicators { get; private set; }

        public IIndicatorAdapter SelectedIndicator
        {
            get { return _selectedIndicator; }
            set
            {
                // Choosing an indicator also selects its first output. A null indicator, or one
                // with no outputs, leaves the output null, and IsValid then stays false.
                Set(ref _selectedIndicator, value);
                SelectedOutput = value?.Outputs?.FirstOrDefault();
            }
        }

        public IOutput SelectedOutput
        {
            get { return _selectedOutput; }
            set { Set(ref _selectedOutput, value); }
        }

        public decimal? TriggerValue
        {
            get { return _triggerValue; }
            set
            {
                Set(ref _triggerValue, value);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Submit is allowed only with indicator, output, trigger value and amount all set, a buy
        /// direction on a knockout market, and an amount within the instrument's inclusive min and max.
        /// </summary>
        private bool IsValid
        {
            get
            {
                if (SelectedIndicator == null || SelectedOutput == null || TriggerValue == null || Amount == null)
                {
                    return false;
                }

                // Knockout markets permit only buy orders, so a sell order on such a market is
                // never submitted.
                if (IsKnockoutMarket && !IsBuy)
                {
                    return false;
                }

                if (Amount.Value < _instrument.MinAmount || Amount.Value > _instrument.MaxAmount)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsKnockoutMarket
        {
            get { return _isKnockoutMarket; }
            set { Set(ref _isKnockoutMarket, value); }
        }

        public bool CanSellOrder => !IsKnockoutMarket;

        public override GALVENO.UI.Core.ViewType ViewType => Views.Docking.TerminalDialogViews.IndicatorOrder;


        #endregion

        #region Constructors
        public IndicatorOrderViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            // Two fixed choices map true to the localized buy label and false to the sell label.
            // The labels are resolved once, at construction.
            this.OrderDirections = new[]
                {
                    new BooleanItemModel {Value = true, Name = this.GetString(BuyKey)},
                    new BooleanItemModel {Value = false, Name = this.GetString(SellKey)}
                };
        }
        #endregion

        #region Public Methods
        public void Initialize(Business.Instruments.IInstrumentViewModel instrument, bool isBuy, decimal triggerValue, IIndicatorAdapter[] indicators)
        {
            this.Indicators = indicators;
            // Picking the first indicator also picks its first output through the
            // SelectedIndicator setter. An empty array leaves both null.
            this.SelectedIndicator = this.Indicators.FirstOrDefault();

            // These backing fields are written directly, so no change notification or
            // CanExecuteChanged is raised for them here.
            _isBuy = isBuy;
            _triggerValue = triggerValue;
            _instrument = instrument;
            // The amount starts at the market's default value, not at the instrument's minimum.
            _amount = _instrument.Market.AmountDefaultValue;
            this.IsKnockoutMarket = instrument.Market.IsKnockout;
            this.InstrumentName = _instrument.Name;
            // Trigger prices are formatted with the instrument's decimal places and step by the
            // pip size derived from those places.
            this.TriggerPriceFormatInfo = DataFormatter.GetNumberFormat(_instrument.DecimalPlaces);
            this.TriggerPriceIncrement = SolnoTix.PipsHelper.ToPipSize(_instrument.DecimalPlaces);
        }
        #endregion

        #region Protected Methods
        protected override bool CanSubmit()
        {
            // Submit needs both the base condition and the field validation in IsValid.
            return base.CanSubmit() && IsValid;
        }

        protected override void OnSubmit()
        {
            // Re-checks validity, so a submit that bypasses CanSubmit still does nothing while any
            // field is invalid.
            if (!this.IsValid)
            {
                return;
            }

            DialogResult = true;
        }
        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Returns the message for the named field, or an empty string when that field has no
        /// error. With MinAmount 1 and MaxAmount 100, an amount of 150 returns the out-of-range
        /// message, while 100 returns empty because both bounds are inclusive. Field names other
        /// than Amount and TriggerValue always return empty.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName.Equals(nameof(Amount)))
                {
                    if (this.Amount == null)
                    {
                        return this.GetString(AmountEmptyErrorKey);
                    }

                    if (this.Amount.Value < _instrument.MinAmount || this.Amount.Value > _instrument.MaxAmount)
                    {
                        return this.GetString(AmountOutOfRangeErrorKey);
                    }
                }

                if (columnName == nameof(TriggerValue))
                {
                    if (this.TriggerValue == null)
                    {
                        return this.GetString(TriggerPriceEmptyErrorKey);
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// There is no object-level error, and validation is reported only through the indexer.
        /// </summary>
        public string Error => null;

        #endregion
    }
}
