/*
 * Builds the property list for a complex Gann object. Its major line is edited through the shared
 * line items, and its minor line gets its own style, width and color items. Initialize runs in a
 * fixed order: alert items, the Gann calculation items, the minor-line items with their group
 * title, the base class's items, then a closing title keyed by GannObjectTitleKey.
 * TemplateGannObject has to be assigned before Initialize or GetTemplate runs.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Gann
{
    public class ComplexGannObjectPropertyAdapterViewModel : GannObjectPropertyAdapterViewModel<ComplexGannObject>
    {
        /// <summary>
        /// Bounds the minor-line width editor to 1 through 10.
        /// </summary>
        private const int MinWidthValue = 1;
        private const int MaxWidthValue = 10;

        public string GannObjectTitleKey { get; set; }

        public IComplexGannObjectTemplate TemplateGannObject { get; set; }

        protected override string GroupTitleKey {
            get { return "ChartTemplateProperty_ChartObjects_MajorLine"; }
        }

        public ComplexGannObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        { }

        /// <summary>
        /// Reads the major line from TemplateGannObject, so that property must be set before this
        /// is called.
        /// </summary>
        protected override ILineTemplate GetTemplate()
        {
            return TemplateGannObject.MajorLine;
        }

        public override void Initialize()
        {
            InitializeAlert(Model);
            InitializeCalculations();
            // Each getter shows the model's minor-line value or, while that is null, the
            // template's. The width setter casts to int?, so an entry of 2.7 is stored as 2.
            AddItems(new ItemBase[]
            {
                new LineTypePropertyItem(LocalizationRegistry, () => Model.MinorLineStyle ?? TemplateGannObject.MinorLine.Style, value => Model.MinorLineStyle = value, "ChartPropertiesConstants_ChartObjects_Style"),
                new NumericPropertyItem(LocalizationRegistry, () => (double?)(Model.MinorLineWidth ?? TemplateGannObject.MinorLine.Width), value => Model.MinorLineWidth = (int?)value, "ChartPropertiesConstants_ChartObjects_Width"){MinValue = MinWidthValue, MaxValue = MaxWidthValue},                
                new ColorPropertyItem(LocalizationRegistry, () => Model.MinorLineColor.ToModel() ?? TemplateGannObject.MinorLine.Color.ToModel(), value => UpdateColor(value, c => Model.MinorLineColor = c), "ChartPropertiesConstants_ChartObjects_Color"),
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartTemplateProperty_ChartObjects_Gann_MinorLine")
            });
            base.Initialize();
            AddItems(new[]
            {
                new GroupTitlePropertyItem(LocalizationRegistry, GannObjectTitleKey)
            });
        }
    }
}
