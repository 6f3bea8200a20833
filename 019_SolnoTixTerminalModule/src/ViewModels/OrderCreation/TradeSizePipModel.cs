/*
 * Base model for the pip or point value line on an order ticket: a localized label plus a value
 * text built by subclasses. Initialize attaches it to a parent order view model, reads the account
 * margin once and fills both texts. It then rebuilds the value on each "Amount" property change.
 * Because Market comes from the parent, Initialize must run before the label, the value or OnClose
 * are used. GetValueText formats numbers with the account currency's precision, falling back to
 * plain ToString.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;
using System.Diagnostics.CodeAnalysis;
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public abstract class TradeSizePipModel : ViewModelBase
    {
        internal const string KeyPipValue = "TradeSizePipModel_PipValue";
        internal const string KeyPointValue = "TradeSizePipModel_PointValue";

        private readonly IAccountMarginService _accountMarginService;
        private readonly IDataFormatter _dataFormatter;

        private string _label;
        private string _value;

        protected abstract string BuildValue();

        protected IMoneyService MoneyService { get; }
        protected IOrderViewModelBase ParentModel { get; private set; }
        protected ClientAccountMarginDTO AccountMargin { get; private set; }

        protected ApiMarketInformationDTO Market => ParentModel.Market;

        public string Label
        {
            get { return _label; }
            private set { Set(ref _label, value); }
        }

        public string Value
        {
            get { return _value; }
            private set { Set(ref _value, value); }
        }

        protected TradeSizePipModel(IAccountMarginService accountMarginService, IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, IMoneyService moneyService)
            : base(localizationRegistry, null)
        {
            _accountMarginService = accountMarginService;
            _dataFormatter = dataFormatter;
            MoneyService = moneyService;
        }

        public void Initialize(IOrderViewModelBase parentModel)
        {
            ParentModel = parentModel;
            // Read once per Initialize; a later margin change is not picked up until Initialize
            // runs again.
            AccountMargin = _accountMarginService.GetAccountMargin();
            SetLabel();
            SetValue();

            ParentModel.PropertyChanged += OnParentModelPropertyChanged;
        }

        public override void OnClose()
        {
            base.OnClose();

            // Detaches from the parent so it stops rebuilding the value; this dereferences
            // ParentModel, so it assumes Initialize ran first.
            ParentModel.PropertyChanged -= OnParentModelPropertyChanged;
        }

        protected override void OnLocalizationChangedEvent(System.EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // Only the label is localized here; the value text does not change with the language.
            SetLabel();
        }

        private void OnParentModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the parent's Amount property affects the value; other property changes are
            // ignored.
            if (e.PropertyName == "Amount")
            {
                SetValue();
            }
        }

        protected void SetValue()
        {
            Value = BuildValue();
        }

        private void SetLabel()
        {
            // FX markets show the pip-value caption and all other markets show the point-value
            // caption.
            Label = GetString(Market.IsFxMarket ? KeyPipValue : KeyPointValue, false);
        }

        [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
        protected string GetValueText(decimal value)
        {
            // Without account margin data, or when the currency lookup returns null, the number is
            // shown with default ToString formatting; otherwise it is formatted with the
            // currency's precision.
            if (AccountMargin == null)
            {
                return value.ToString();
            }

            var currency = MoneyService.GetCurrency(AccountMargin.CurrencyId);

            return currency == null
                  ? value.ToString()
                  : _dataFormatter.FormatPrice(value, currency.Precision, false);
        }
    }
}
