/*
 * Property page for the open positions grid. On top of the common grid items, it adds a
 * highlight-method choice to the appearance subgroup and four profit/loss color pickers to the
 * color subgroup. It works on the concrete OpenPositionsPropertyViewModel from the registry, which
 * supplies both the settings and the default brushes. Initialize first runs InitDefaultSettings,
 * then adds both groups of items, and then calls base.Initialize.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using GALVENO.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class OpenPositionsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constants

        internal const string PositivePlColorKey = "OpenPositionsProperty_PositivePlColor";
        internal const string NegativePlColorKey = "OpenPositionsProperty_NegativePlColor";
        internal const string PositivePlTextColorKey = "OpenPositionsProperty_PositivePlTextColor";
        internal const string NegativePlTextColorKey = "OpenPositionsProperty_NegativePlTextColor";
        internal const string HighlightMethodKey = "OpenPositionsProperty_HighlightMethod";

        #endregion
        #region Fields

        /// <summary>
        /// Uses the concrete type rather than an interface, because the items need
        /// IsDefaultHighlightMethod, the four color properties and the three default brushes.
        /// </summary>
        private readonly OpenPositionsPropertyViewModel _model;

        #endregion
        #region Overrides

        protected override string KeyTitle => "OpenPositionsProperty_Title";

        #endregion
        #region Constructors

        public OpenPositionsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.OpenPositions)
        {
            // Taken from the same registry entry that the base constructor receives.
            _model = propertyRegistry.Properties.OpenPositions;
        }

        #endregion

        public override void Initialize()
        {
            InitDefaultSettings();
            // True is labelled as background highlighting and false as highlighting by P/L. A null
            // from the item becomes false and so selects the P/L mode.
            AddItems("CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_AppearanceSubGroup",
                new OpenPositionsHighlightMethodPropertyItem(LocalizationRegistry,
                    () => _model.IsDefaultHighlightMethod,
                    value => _model.IsDefaultHighlightMethod = value.GetValueOrDefault(),
                    HighlightMethodKey)
                );

            // Unlike the switch, these setters pass the color straight through with no default.
            // Each picker's NullValueBrush is read from the model when Initialize runs. The two
            // text colors use DefaultTextBrush, and the negative and positive colors use
            // DefaultNegativeBrush and DefaultPositiveBrush.
            AddItems("CommonGridProperty_PropertiesGroup",
               "CommonGridProperty_ColorSubGroup",
               new ColorPropertyItem(LocalizationRegistry,
                   () => _model.NegativePlTextColor,
                   value => _model.NegativePlTextColor = value,
                   NegativePlTextColorKey)
                   { NullValueBrush = _model.DefaultTextBrush },
               new ColorPropertyItem(LocalizationRegistry,
                   () => _model.PositivePlTextColor,
                   value => _model.PositivePlTextColor = value,
                   PositivePlTextColorKey)
                   { NullValueBrush = _model.DefaultTextBrush },
               new ColorPropertyItem(LocalizationRegistry,
                   () => _model.NegativePlColor,
                   value => _model.NegativePlColor = value,
                   NegativePlColorKey)
                   { NullValueBrush = _model.DefaultNegativeBrush },
               new ColorPropertyItem(LocalizationRegistry,
                   () => _model.PositivePlColor,
                   value => _model.PositivePlColor = value,
                   PositivePlColorKey)
                   { NullValueBrush = _model.DefaultPositiveBrush }
               );
            base.Initialize();
        }
    }
}
