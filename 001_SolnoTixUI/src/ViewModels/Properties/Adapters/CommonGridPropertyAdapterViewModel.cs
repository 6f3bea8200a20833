/*
 * Base adapter that adds the common grid properties to one shared properties group. The text and
 * header fonts go in an appearance subgroup, and the alternate and row colors go in a color
 * subgroup. Each item reads and writes the grid property model through getter and setter lambdas.
 * Each item's null value, shown while the model holds none, comes from the default grid settings.
 * Because of that, Initialize must fill DefaultSettings before it builds any item.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Services;
    using GALVENO.UI.ViewModels;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    using Microsoft.Practices.ServiceLocation;

    public abstract class CommonGridPropertyAdapterViewModel : PropertyAdapterViewModel, ICommonGridPropertyAdapterViewModel
    {
        /// <summary>
        /// These keys are protected internal so derived adapters can add their own items to the
        /// same group and subgroups, as the data inspection adapter does.
        /// </summary>
        protected internal const string PropertiesGroupKey = "CommonGridProperty_PropertiesGroup";
        protected internal const string AppearanceSubgroupKey = "CommonGridProperty_AppearanceSubGroup";
        protected internal const string ColorSubgroupKey = "CommonGridProperty_ColorSubGroup";
        internal const string TextFontKey = "CommonGridProperty_TextFont";
        internal const string HeaderFontKey = "CommonGridProperty_HeaderFont";
        internal const string RowColorKey = "CommonGridProperty_RowColor";
        internal const string AlternateColorKey = "CommonGridProperty_AlternateColor";

        private readonly ICommonGridPropertyViewModel _model;

        public IGridSetting DefaultSettings { get; set; }

        protected CommonGridPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, ICommonGridPropertyViewModel model)
            : base(localizationRegistry)
        {
            _model = model;
        }

        /// <summary>
        /// Settings assigned before Initialize are kept. Only when none are set does this take the
        /// grid setting from the IGridSettingService resolved through the service locator.
        /// </summary>
        protected void InitDefaultSettings()
        {
            if (DefaultSettings == null)
            {
                DefaultSettings = ServiceLocator.Current.GetInstance<IGridSettingService>().GridSetting;
            }
        }

        public override void Initialize()
        {
            // This must run first, because the NullValue and NullValueBrush initializers below
            // read DefaultSettings.
            InitDefaultSettings();

            //Properties
            AddItems(
                PropertiesGroupKey,
                AppearanceSubgroupKey,
                new FontPropertyItem(LocalizationRegistry, () => _model.TextFont, value => _model.TextFont = value, TextFontKey) { NullValue = DefaultSettings.RowFont },
                new FontPropertyItem(LocalizationRegistry, () => _model.HeaderFont, value => _model.HeaderFont = value, HeaderFontKey) { NullValue = DefaultSettings.HeaderFont }
                );

            AddItems(
                PropertiesGroupKey,
                ColorSubgroupKey,
                new ColorPropertyItem(LocalizationRegistry, () => _model.AlternateColor, value => _model.AlternateColor = value, AlternateColorKey) { NullValueBrush = DefaultSettings.AlternatingRowColor },
                new ColorPropertyItem(LocalizationRegistry, () => _model.RowColor, value => _model.RowColor = value, RowColorKey) { NullValueBrush = DefaultSettings.RowColor }
                );

            // Derived adapters that add their items first and then call this method end up with
            // their items ahead of these font and color items.
            base.Initialize();
        }
    }
}
