/*
 * Shared base for market grid property pages; in this document these are the watchlist and
 * search-for-market pages. It adds two show/hide switches, for price arrows and for price
 * highlighting, to the appearance subgroup. Subclasses choose only the title and the registry
 * settings object.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using GALVENO.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public abstract class MarketsGridPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constants

        internal const string IsPriceArrowVisibleKey = "AdvancedRatesProperty_IsPriceArrowVisible";
        internal const string IsPriceHighlightVisibleKey = "AdvancedRatesProperty_IsPriceHighlightVisible";

        #endregion
        #region Fields

        /// <summary>
        /// Typed as IMarketsGridPropertyViewModel so that the switches can reach the two visibility
        /// flags.
        /// </summary>
        private readonly IMarketsGridPropertyViewModel _model;

        #endregion
        #region Constructors

        protected MarketsGridPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, IMarketsGridPropertyViewModel model)
            : base(localizationRegistry, model)
        {
            _model = model;
        }

        #endregion

        public override void Initialize()
        {
            // Both switches are added before base.Initialize runs. A null choice becomes false
            // through GetValueOrDefault, so for example clearing the arrow switch sets
            // IsPriceArrowVisible to false.
            AddItems("CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_AppearanceSubGroup",
                new ShowHidePropertyItem(LocalizationRegistry,
                    () => _model.IsPriceArrowVisible,
                    value => _model.IsPriceArrowVisible = value.GetValueOrDefault(),
                    IsPriceArrowVisibleKey),
                new ShowHidePropertyItem(LocalizationRegistry,
                    () => _model.IsPriceHighlightVisible,
                    value => _model.IsPriceHighlightVisible = value.GetValueOrDefault(),
                    IsPriceHighlightVisibleKey)
                );

            base.Initialize();
        }
    }
}
