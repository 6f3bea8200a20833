/*
 * Property dialog for a DataSeries that edits its period type and its title. Initialize builds the
 * two items and binds them to the model through getter and setter lambdas. CanSubmit blocks
 * submission until the title holds text other than whitespace.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.PropertyAdapters
{
    public class DataSeriesPropertyAdapter : ModelPropertyAdapter<DataSeries>
    {
        internal const int DefaultWidth = 400;
        internal const int DefaultHeight = 150;
        internal const string IntervalKey = "DataSeriesPropertyAdapter_Interval";
        private readonly IListItemFactory _factory;
        /// <summary>
        /// Kept as a field because CanSubmit reads its current value; it stays null until
        /// Initialize runs.
        /// </summary>
        private SingleLineTextPropertyItem _title;

        protected override string KeyTitle
        {
            get { return "DataSeriesPropertyAdapter_Title"; }
        }

        public DataSeriesPropertyAdapter(ILocalizationRegistry localizationRegistry,
            IListItemFactory factory, 
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            DialogHeight = DefaultHeight;
            DialogWidth = DefaultWidth;
            IsSubGroupVisible = false;
            _factory = factory;
        }

        public override void Initialize()
        {
            // The lambdas read and write Model when they are invoked, not when they are created,
            // so they act on whatever Model holds at that moment.
            _title = new SingleLineTextPropertyItem(LocalizationRegistry, () => Model.Title,
                value => Model.Title = value,
                "PropertyAdapterViewModelBase_Name");
            AddItems(new PeriodPropertyItem(LocalizationRegistry, () => Model.Type, value => Model.Type = value, IntervalKey, _factory), 
                _title);
            
            base.Initialize();
        }

        protected override bool CanSubmit()
        {
            if (!base.CanSubmit()) 
                return false;
            // The null-conditional covers a call before Initialize, when a null title counts as
            // blank and blocks submission. A title of "   " is rejected the same way.
            return !string.IsNullOrWhiteSpace(_title?.Value);
        }
    }
}
