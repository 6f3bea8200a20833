/*
 * Property adapter for the data inspection settings. It adds items for cursor tracking, data value
 * decimal precision and output variable coloring to the common grid appearance subgroup. The
 * common grid adapter then adds its font and color items.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    using IxneDor.Interfaces;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Services.Interfaces;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;


    public class DataInspectionPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        private readonly IDataInspectionProperties _model;

        protected override string KeyTitle
        {
            get { return "DataInspectionProperty_Title"; }
        }

        public DataInspectionPropertyAdapterViewModel(ICommonPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.GetProperies<IDataInspectionProperties>())
        {
            _model = propertyRegistry.GetProperies<IDataInspectionProperties>();
        }

        public override void Initialize()
        {
            // A cleared yes/no value is written back as true. A cleared precision is ignored, and
            // a set one is truncated to int, so 3.7 becomes 3. The precision item keeps its
            // default MaxValue of 100 and has MinValue 0.
            AddItems(
                PropertiesGroupKey,
                AppearanceSubgroupKey,
                new YesNoPropertyItem(LocalizationRegistry, () => _model.TrackCursorMovements, value => _model.TrackCursorMovements = value.HasValue ? value.Value : true, "DataInspectionProperty_TrackCursorMovements"),
                new NumericPropertyItem(LocalizationRegistry, () => _model.DataValueDecimalPrecision, value => { if (value.HasValue) _model.DataValueDecimalPrecision = (int)value.Value; }, "DataInspectionProperty_DataValueDecimalPrecision") { MinValue = 0, Increment = 1 },
                new YesNoPropertyItem(LocalizationRegistry, () => _model.UseColorsForOutputVariables, value => _model.UseColorsForOutputVariables = value.HasValue ? value.Value : true, "DataInspectionProperty_UseColorsForOutputVariables")
                );
            // Calling the base last places these three items ahead of the grid font items in the
            // shared subgroup.
            base.Initialize();
        }
    }
}
