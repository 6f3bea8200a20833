/*
 * Property dialog for an Instrument that edits its price precision, its default amount and its
 * symbol. Initialize binds three items to the model through lambdas and converts the numeric
 * items' values to the model's int and decimal fields. CanSubmit refuses submission while the
 * symbol is blank.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.PropertyAdapters
{
    public class InstrumentPropertyAdapter : ModelPropertyAdapter<Instrument>
    {
        internal const int DefaultWidth = 400;
        internal const int DefaultHeight = 200;
        internal const string MinAmountKey = "InstrumentPropertyAdapter_MinAmount";
        internal const string PrecisionKey = "InstrumentPropertyAdapter_Precision";

        /// <summary>
        /// Bound to Symbol although its label uses the generic name key, and held as a field so
        /// CanSubmit can check it.
        /// </summary>
        private SingleLineTextPropertyItem _title;

        protected override string KeyTitle
        {
            get { return "InstrumentPropertyAdapter_Title"; }
        }

        public InstrumentPropertyAdapter(ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            DialogHeight = DefaultHeight;
            DialogWidth = DefaultWidth;
            IsSubGroupVisible = false;
        }

        public override void Initialize()
        {
            _title = new SingleLineTextPropertyItem(LocalizationRegistry, () => Model.Symbol,
                value => Model.Symbol = value,
                "PropertyAdapterViewModelBase_Name");
            // The int cast truncates toward zero, so an entered 2.9 gives 2 decimal places. The
            // decimal cast of the amount throws OverflowException for NaN, infinity or values
            // beyond decimal's range.
            AddItems(new NumericPropertyItem(LocalizationRegistry, () => Model.PriceDecimalPlaces,
                    value => Model.PriceDecimalPlaces = (int) value, PrecisionKey),
                new NumericPropertyItem(LocalizationRegistry, () => (double) Model.AmountDefaultValue,
                    value => Model.AmountDefaultValue = (decimal) value, MinAmountKey),
                _title);
            base.Initialize();
        }

        protected override bool CanSubmit()
        {
            if (!base.CanSubmit()) 
                return false;
            // A null item before Initialize, or a symbol made only of whitespace, makes this
            // return false.
            return !string.IsNullOrWhiteSpace(_title?.Value);
        }
    }
}
