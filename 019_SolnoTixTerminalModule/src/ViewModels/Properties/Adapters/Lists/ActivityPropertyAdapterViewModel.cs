/*
 * Shared base for the activity grids' property pages. It adds one yes/no switch, for
 * auto-scrolling to new entries, on top of the common grid items. Subclasses choose only the title
 * and which activity settings object from the registry is passed in.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public abstract class ActivityPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constants

        internal const string IsAutoScrollToNewKey = "TradingActivityProperty_IsAutoScrollToNew";

        #endregion
        #region Fields

        /// <summary>
        /// Held as IActivityPropertyViewModel so that the switch's getter and setter can reach
        /// IsAutoScrollToNew.
        /// </summary>
        private readonly IActivityPropertyViewModel _model;

        #endregion

        #region Constructors

        protected ActivityPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, IActivityPropertyViewModel model)
            : base(localizationRegistry, model)
        {
            _model = model;
        }

        #endregion

        public override void Initialize()
        {
            // The switch goes into the appearance subgroup of the properties group before
            // base.Initialize runs. If the item hands back a null choice, GetValueOrDefault stores
            // it as false.
            AddItems("CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_AppearanceSubGroup",
                new YesNoPropertyItem(LocalizationRegistry, () => _model.IsAutoScrollToNew, value => _model.IsAutoScrollToNew = value.GetValueOrDefault(), IsAutoScrollToNewKey)
                );

            base.Initialize();
        }
    }
}
