/*
 * Builds the property-grid items for a labelled chart shape: the label font and visibility, the
 * border style, width and colour, and the fill colour. Each getter prefers the shape's own value
 * on Model and falls back to the template's value when that is null, while each setter writes only
 * to Model. GetTemplate hands back ShapeTemplate. GroupTitleKey titles the last group, and it is
 * read only when Initialize runs, so it must be set before that call.
 */
using System.Drawing.Drawing2D;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools
{
    public class ChartShapePropertyAdapterViewModel : ChartObjectPropertyAdapterViewModel<ChartShapeBase, ILabeledChartShapeTemplate>
    {
        #region Constants

        /// <summary>
        /// Label key of the fill colour item, which edits BrushColor rather than a property named
        /// after fill.
        /// </summary>
        private const string FillColorKey = "ChartShapeProperty_FillColor";

        private const string LabelVisibilityKey = "ChartShapeProperty_LabelVisibility";

        #endregion
        #region Properties

        /// <summary>
        /// Copied into the last group title item when Initialize builds the items, so a change made
        /// afterwards does not reach the grid.
        /// </summary>
        public string GroupTitleKey { get; set; }

        public ILabeledChartShapeTemplate ShapeTemplate { get; set; }

        #endregion
        #region Methods

        #region Overrides of ChartObjectPropertyAdapterViewModel<ChartShapeBase>

        /// <summary>
        /// Returns ShapeTemplate as it stands, which is null if it was never assigned.
        /// </summary>
        protected override ILabeledChartShapeTemplate GetTemplate()
        {
            return ShapeTemplate;
        }

        #endregion

        #endregion
        #region Constructors

        public ChartShapePropertyAdapterViewModel(IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            
        }

        #endregion
        #region Methods

        #region Overrides of PropertyAdapterViewModel

        public override void Initialize()
        {
            // Title items follow the items they head: font and visibility come before the Labels
            // title, and the border and fill items come before the GroupTitleKey title. The width
            // setter truncates by cast, so 3.7 becomes 3, while null stays null and lets the
            // template's width show through again. Its editor is limited to 1 to 10.
            AddItems(
                new FontPropertyItem(LocalizationRegistry, () => Model.LabelFont.ToFontModel() ?? Template.LabelFont.ToFontModel(),
                value => Model.LabelFont = value.ToFontTemplate(), "ChartPropertiesConstants_Common_Font"),
                new ShowHidePropertyItem(LocalizationRegistry, () => Model.LabelVisiblity ?? Template.LabelVisiblity,
                value => Model.LabelVisiblity = value, LabelVisibilityKey),
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels"),
                new LineTypePropertyItem(LocalizationRegistry, () => Model.BorderStyle ?? Template.BorderStyle,
                value => Model.BorderStyle = value,
                "ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle"),
                new NumericPropertyItem(LocalizationRegistry, () => Model.BorderWidth ?? Template.BorderWidth,
                value => Model.BorderWidth = value != null ? (int?)value.Value : default(int?), "ChartPropertiesConstants_ChartObjects_Shapes_BorderWidth"){MinValue = 1, MaxValue = 10},
                new ColorPropertyItem(LocalizationRegistry, () => Model.BorderColor.ToModel() ?? Template.BorderColor.ToModel(),
                value => UpdateColor(value, c => Model.BorderColor = c), "ChartPropertiesConstants_Common_BorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.BrushColor.ToModel() ?? Template.BrushColor.ToModel(),
                value => UpdateColor(value, c => Model.BrushColor = c), FillColorKey),
                new GroupTitlePropertyItem(LocalizationRegistry, GroupTitleKey)
            );
            base.Initialize();
        }

        #endregion

        #endregion
    }
}
