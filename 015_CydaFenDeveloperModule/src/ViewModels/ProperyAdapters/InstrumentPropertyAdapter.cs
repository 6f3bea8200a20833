/*
 * Edits an Instrument in a property dialog. Initialize builds a name text item and numeric items
 * for price precision and default amount, each reading and writing the model through lambdas.
 * CanSubmit adds a non-blank name check to the base checks. Because CanSubmit reads _title,
 * Initialize has to run before it.
 */
using IxneDor.Extensions;
using GALVENO.Services.Localization;
using CydaFen.DeveloperModule.Business;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.Services;
using SolnoTix.UI.Extensions;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.Views.Properties;
using IxneDor;
using Microsoft.Practices.Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.ProperyAdapters
{
	public class InstrumentPropertyAdapter : ModelPropertyAdapter<Instrument>
	{
        SingleLineTextPropertyItem _title;

        protected override string KeyTitle
        {
            get { return "InstrumentPropertyAdapter_Title"; }
        }

		#region Init

        public InstrumentPropertyAdapter(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
            DialogWidth = 400;
            DialogHeight = 200;
            IsSubGroupVisible = false;
		}

		public override void Initialize()
		{
            _title = new SingleLineTextPropertyItem(LocalizationRegistry, () => Model.Symbol,
                value => Model.Symbol = value, "PropertyAdapterViewModelBase_Name");
            // The default amount is shown as a double and written back as a decimal. Precision is
            // cast to int on set, so an entry of 2.7 is stored as 2.
            AddItems(new NumericPropertyItem(LocalizationRegistry,
                () => Model.PriceDecimalPlaces,
                value => Model.PriceDecimalPlaces = (int)value, "InstrumentPropertyAdapter_Precision"),
             new NumericPropertyItem(LocalizationRegistry,
                () => (double)Model.AmountDefaultValue,
                value => Model.AmountDefaultValue = (decimal)value, "InstrumentPropertyAdapter_MinAmount"),
             _title);
            
			// All three items are added before the base initialization runs.
			base.Initialize();
		}

        #endregion

		protected override bool CanSubmit()
		{
            // A name of null, "" or only spaces blocks submission even when the base checks pass.
            return base.CanSubmit() && !string.IsNullOrWhiteSpace(_title.Value);
		}
	}
}
