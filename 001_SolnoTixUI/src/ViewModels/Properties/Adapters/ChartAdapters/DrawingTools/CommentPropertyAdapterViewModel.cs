/*
 * Builds the editable property list for a comment drawn on a chart. Each item reads the comment's
 * own value and falls back to the comment template's default when that value is null, and each
 * edit is written back to the comment. GetTemplate supplies that template. Initialize adds the
 * items and then runs the base initialization. Changes to the float setting go through
 * SetFloating, which needs services tied to the comment's chart frame.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools
{
    /// <summary>
    /// Updated comment adapter view model.
    /// </summary>
    public class CommentPropertyAdapterViewModel : ChartObjectPropertyAdapterViewModel<Comment, ICommentTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentPropertyAdapterViewModel" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public CommentPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns></returns>
        protected override ICommentTemplate GetTemplate()
        {
            // The shared comment template is the source of every default that the items in
            // Initialize fall back to.
            return Templates.Comment;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // In every getter except Text, "??" shows the template default while the model value
            // is null, so an item stays filled even for a comment whose value was never set. The
            // border width item is limited to 1–10, and the (int?) cast truncates the number, so
            // 3.7 is stored as 3, while a null is stored as null and falls back to the template
            // again. Colours go through UpdateColor with a callback that writes the converted
            // colour to the model, and fonts are converted with ToFontTemplate before they are
            // stored.
            AddItems(new ItemBase[]
                        {
                            new TextPropertyItem(LocalizationRegistry, () => Model.Text, value => Model.Text = value, "ChartPropertiesConstants_ChartObjects_Text"),
                            new YesNoPropertyItem(LocalizationRegistry, () => Model.Floating ?? Template.Floating, SetFloating, "ChartPropertiesConstants_ChartObjects_Float"),
                            new LineTypePropertyItem(LocalizationRegistry, () => Model.BorderStyle ?? Template.BorderStyle, value => Model.BorderStyle = value, "ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle"),
                            new NumericPropertyItem(LocalizationRegistry, () => Model.BorderWidth ?? Template.BorderWidth, value => Model.BorderWidth = (int?) value, "ChartPropertiesConstants_ChartObjects_Shapes_BorderWidth") { MinValue=1, MaxValue=10},
                            new ColorPropertyItem(LocalizationRegistry, () => Model.BorderColor.ToModel() ?? Template.BorderColor.ToModel(), 
                                value => UpdateColor(value, c => Model.BorderColor = c), "ChartPropertiesConstants_Common_BorderColor"),
                            new YesNoPropertyItem(LocalizationRegistry, () => Model.Transparency ?? Template.Transparency, value => Model.Transparency = value, "ChartPropertiesConstants_ChartObjects_Transparency"),
                            new ColorPropertyItem(LocalizationRegistry, () => Model.BrushColor.ToModel() ?? Template.BrushColor.ToModel(), 
                                value => UpdateColor(value, c => Model.BrushColor = c), "ChartPropertiesConstants_Common_FillColor"),
                            new StringAlignmentPropertyItem(LocalizationRegistry, () => Model.Alignment ?? Templates.Comment.Alignment, value => Model.Alignment = value, "ChartPropertiesConstants_ChartObjects_TextAlignment"),
                            new FontPropertyItem(LocalizationRegistry, () => Model.Font.ToFontModel() ?? Template.Font.ToFontModel(), 
                                value => Model.Font = value.ToFontTemplate(), "ChartPropertiesConstants_Common_Font"),
                            new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Comment")
                        });

            // This runs after AddItems, so the base initialization already has every comment item
            // in place.
            base.Initialize();
        }

        /// <summary>
        /// Sets the floating.
        /// </summary>
        /// <param name="value">The value.</param>
        private void SetFloating(bool? value)
        {
            // Unlike the other settings, floating is not a plain assignment. On each call, the
            // chart's service locator resolves the X and Y transformation services registered for
            // the comment's FrameId, and the model's SetFloating receives both of them along with
            // the template service.
            Model.SetFloating(value, ChartModel.ServiceLocator.Resolve<IXTransformationService>(Model.FrameId),
                ChartModel.ServiceLocator.Resolve<IYTransformationService>(Model.FrameId), TemplateService);
        }
    }
}
