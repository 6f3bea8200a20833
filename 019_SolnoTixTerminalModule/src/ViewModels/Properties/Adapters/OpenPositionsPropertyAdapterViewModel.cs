/*
 * Grid property adapter for open positions that extends the common grid editor with a
 * highlight-method switch and four profit-and-loss colour editors. The open-positions settings
 * from the registry go both to the base constructor and into _model. The extra items bind to
 * _model directly. Initialize applies default settings, adds the items to the appearance and
 * colour subgroups of the properties group, and then runs the base initialization.
 */
using GALVENO.Services.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters
{
    public class OpenPositionsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constants

        private const string PositivePlColorKey = "OpenPositionsProperty_PositivePlColor";
        private const string NegativePlColorKey = "OpenPositionsProperty_NegativePlColor";
        private const string PositivePlTextColorKey = "OpenPositionsProperty_PositivePlTextColor";
        private const string NegativePlTextColorKey = "OpenPositionsProperty_NegativePlTextColor";
        private const string HighlightMethodKey = "OpenPositionsProperty_HighlightMethod";

        #endregion

        #region Fields

        private readonly OpenPositionsPropertyViewModel _model;

        #endregion

        #region Constructors

        public OpenPositionsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.OpenPositions)
        {
            // Read from the registry again so the extra items below can bind to the settings' own
            // members.
            _model = propertyRegistry.Properties.OpenPositions;
        }

        #endregion

        #region Properties

        protected override string KeyTitle
        {
            get { return "OpenPositionsProperty_Title"; }
        }

        #endregion

        #region Overrides

        public override void Initialize()
        {
            // Called before any item is built. The NullValueBrush values below are read from
            // _model when the items are created, not when they are displayed.
            InitDefaultSettings();

            AddItems(
                "CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_AppearanceSubGroup",
                new OpenPositionsHighlightMethodPropertyItem(
                    LocalizationRegistry,
                    () => _model.IsDefaultHighlightMethod,
                    value => _model.IsDefaultHighlightMethod = value ?? false,
                    HighlightMethodKey));

            AddItems(
                "CommonGridProperty_PropertiesGroup",
                "CommonGridProperty_ColorSubGroup",
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => _model.NegativePlTextColor,
                    value => _model.NegativePlTextColor = value,
                    NegativePlTextColorKey)
                {
                    NullValueBrush = _model.DefaultTextBrush
                },
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => _model.PositivePlTextColor,
                    value => _model.PositivePlTextColor = value,
                    PositivePlTextColorKey)
                {
                    NullValueBrush = _model.DefaultTextBrush
                },
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => _model.NegativePlColor,
                    value => _model.NegativePlColor = value,
                    NegativePlColorKey)
                {
                    NullValueBrush = _model.DefaultNegativeBrush
                },
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => _model.PositivePlColor,
                    value => _model.PositivePlColor = value,
                    PositivePlColorKey)
                {
                    NullValueBrush = _model.DefaultPositiveBrush
                });

            // Runs after the extra items have been added to their subgroups.
            base.Initialize();
        }

        #endregion
    }
}
