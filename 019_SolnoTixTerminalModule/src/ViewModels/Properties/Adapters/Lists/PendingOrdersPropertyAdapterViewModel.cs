/*
 * Property page for the pending orders grid. On top of the common grid items, it adds a
 * highlight-method choice and four color pickers, for stop, limit, entry stop and entry limit
 * orders. It binds to the concrete PendingOrdersPropertyViewModel from the registry, and both
 * groups are added before base.Initialize runs.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using GALVENO.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class PendingOrdersPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constants

        internal const string EntryLimitColorKey = "PendingOrdersProperty_EntryLimitColor";
        internal const string EntryStopColorKey = "PendingOrdersProperty_EntryStopColor";
        internal const string LimitColorKey = "PendingOrdersProperty_LimitColor";
        internal const string StopColorKey = "PendingOrdersProperty_StopColor";
        internal const string HighlightMethodKey = "PendingOrdersProperty_HighlightMethod";

        #endregion
        #region Fields

        /// <summary>
        /// Uses the concrete type so that the items can reach IsDefaultHighlightMethod and the four
        /// order color properties.
        /// </summary>
        private readonly PendingOrdersPropertyViewModel _model;

        #endregion
        #region Overrides

        protected override string KeyTitle => "PendingOrdersProperty_Title";

        #endregion
        #region Constructors

        public PendingOrdersPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.PendingOrders)
        {
            // Taken from the same registry entry that the base constructor receives.
            _model = propertyRegistry.Properties.PendingOrders;
        }

        #endregion

        public override void Initialize()
        {
            // True selects the background label and false the order-type label. A null choice is
            // stored as false, so it reads as highlighting by order type.
            AddItems("CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_AppearanceSubGroup",
                new PendingOrdersHighlightMethodPropertyItem(LocalizationRegistry,
                    () => _model.IsDefaultHighlightMethod,
                    value => _model.IsDefaultHighlightMethod = value.GetValueOrDefault(),
                    HighlightMethodKey)
                );

            // The setters pass colors straight through. Unlike the open positions page, this page
            // calls no InitDefaultSettings and sets no NullValueBrush on these pickers. The
            // pickers are listed in the order stop, limit, entry stop, entry limit.
            AddItems("CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_ColorSubGroup",
                new ColorPropertyItem(LocalizationRegistry,
                    () => _model.StopColor,
                    value => _model.StopColor = value,
                    StopColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _model.LimitColor,
                    value => _model.LimitColor = value,
                    LimitColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _model.EntryStopColor,
                    value => _model.EntryStopColor = value,
                    EntryStopColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _model.EntryLimitColor,
                    value => _model.EntryLimitColor = value,
                    EntryLimitColorKey));
            base.Initialize();
        }
    }
}
