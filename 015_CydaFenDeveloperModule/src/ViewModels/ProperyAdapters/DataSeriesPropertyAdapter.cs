/*
 * Property dialog adapter for a DataSeries model, showing a period picker bound to Model.Type and
 * a single-line name field bound to Model.Title. Initialize builds the two items before running
 * the base initialization, and CanSubmit blocks submission while the name is blank.
 */
using System;
using IxneDor;
using GALVENO.Services.Localization;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Microsoft.Practices.Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.ProperyAdapters
{
    public class DataSeriesPropertyAdapter : ModelPropertyAdapter<DataSeries>
    {
        #region FIELDS

        private const string KeyInterval = "DataSeriesPropertyAdapter_Interval";
        private readonly IListItemFactory _factory;
        /// <summary>
        /// Kept as a field so CanSubmit can read the entered name; null until Initialize runs.
        /// </summary>
        private SingleLineTextPropertyItem _title;

        protected override string KeyTitle => "DataSeriesPropertyAdapter_Title";

        #endregion

        #region CONSTRUCTORS

        public DataSeriesPropertyAdapter(ILocalizationRegistry localizationRegistry,
            IListItemFactory factory, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            DialogHeight = 150;
            DialogWidth = 400;
            IsSubGroupVisible = false;
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }
            _factory = factory;
        }

        #endregion

        public override void Initialize()
        {
            _title = new SingleLineTextPropertyItem(LocalizationRegistry,
                () => Model.Title,
                v => Model.Title = v,
                "PropertyAdapterViewModelBase_Name");

            // The period item gets the injected factory and the KeyInterval label key; both items
            // read and write the model through the lambdas.
            AddItems(new PeriodPropertyItem(LocalizationRegistry,
                () => Model.Type,
                v => Model.Type = v,
                KeyInterval,
                _factory),
                _title);

            // Base initialization runs only after both items are added.
            base.Initialize();
        }

        protected override bool CanSubmit()
        {
            // Null, empty and whitespace-only names all block submission, on top of any rule the
            // base applies.
            return base.CanSubmit() && !string.IsNullOrWhiteSpace(_title.Value);
        }
    }
}
