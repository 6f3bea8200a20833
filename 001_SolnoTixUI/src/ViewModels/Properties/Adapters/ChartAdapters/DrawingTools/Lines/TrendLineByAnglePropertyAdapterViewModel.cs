/*
 * Edits the labels of a trend line drawn by angle. Four show/hide toggles cover the percent
 * change, absolute change, angle and start/end labels, and a label font item follows, all under a
 * Labels group title. Each item falls back to the ITrendLineByAngleTemplate while the model's
 * value is null. Initialize finishes with CommonInitialize rather than base.Initialize.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    /// <summary>
    /// Trend line adapter view model.
    /// </summary>
    public class TrendLineByAnglePropertyAdapterViewModel : VectorChartLinePropertyAdapterViewModel<TrendLineByAngle, ITrendLineByAngleTemplate>
    {
        /// <summary>
        /// Gets the key of the group title
        /// </summary>
        protected override string GroupTitleKey
        {
            // This key names the group that holds the line's own settings, which is separate from
            // the Labels group added in Initialize.
            get { return "ChartPropertiesConstants_ChartObjects_TrendLineByAngle"; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendLineByAnglePropertyAdapterViewModel" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public TrendLineByAnglePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The alert is set up for this model before the label items are added.
            InitializeAlert(Model);
            // Each toggle stores a nullable value, so null shows the template's visibility for
            // that label. The font item is bound to LabelFont, not to a general font, and it
            // converts through ToFontModel and ToFontTemplate.
            AddItems(new ItemBase[]
                        {                                                           
                            new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsPercentChangeLabelVisible ?? Template.PercentChangeLabelVisiblity,
                           value => Model.IsPercentChangeLabelVisible = value, "TrendLineTemplate_PercentChangeLabelVisiblity"),
                            new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsAbsoluteChangeLabelVisible ?? Template.AbsoluteChangeLabelVisiblity,
                                value => Model.IsAbsoluteChangeLabelVisible =  value, "TrendLineTemplate_AbsoluteChangeLabelVisiblity"),   
                            new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsAngleLabelVisible ?? Template.AngleLabelVisibility,
                               value => Model.IsAngleLabelVisible = value, "TrendLineByAngleTemplate_AngleLabelVisibility"),
                            new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsStartEndLabelVisible ?? Template.StartEndLabelVisiblity,
                               value => Model.IsStartEndLabelVisible = value, "TrendLineTemplate_StartEndLabelVisiblity"),
                            new FontPropertyItem(LocalizationRegistry, () => Model.LabelFont.ToFontModel() ?? Template.LabelFont.ToFontModel(),
                                value => Model.LabelFont = value.ToFontTemplate(), "ChartPropertiesConstants_Common_Font"),
                            new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels"),
                        });

            // CommonInitialize runs here in place of base.Initialize, after the label items have
            // been added.
            CommonInitialize();
        }

        /// <summary>
        /// Every fallback in the label items reads from this template.
        /// </summary>
        protected override ITrendLineByAngleTemplate GetTemplate()
        {
            // The template comes from the chart line templates, next to the other line tools.
            return Templates.ChartLines.TrendLineByAngle;
        }
    }
}
