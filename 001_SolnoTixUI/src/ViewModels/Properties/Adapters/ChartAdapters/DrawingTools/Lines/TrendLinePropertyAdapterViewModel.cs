/*
 * Builds a trend line's property list. It adds alert items, then three label-visibility toggles
 * and a label font under a Labels title, then the shared extension and start/end items. Each label
 * getter falls back to the trend-line template while the model's value is null.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    public sealed class TrendLinePropertyAdapterViewModel : VectorChartLinePropertyAdapterViewModel<TrendLine, ITrendLineTemplate>
    {
        protected override string GroupTitleKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_TrendLine"; }
        }

        public TrendLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        { }

        public override void Initialize()
        {
            // This Initialize does not chain to the vector base's version, which would call
            // InitializeAlert a second time. Instead it repeats that step and ends with
            // CommonInitialize, so the label items sit between the alert items and the common
            // ones.
            InitializeAlert(Model);

            AddItems(new ItemBase[]
            {
                new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsPercentChangeLabelVisible ?? Template.PercentChangeLabelVisiblity, value => Model.IsPercentChangeLabelVisible = value, "TrendLineTemplate_PercentChangeLabelVisiblity"),
                new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsAbsoluteChangeLabelVisible ?? Template.AbsoluteChangeLabelVisiblity, value => Model.IsAbsoluteChangeLabelVisible = value, "TrendLineTemplate_AbsoluteChangeLabelVisiblity"),
                new ShowHidePropertyItem(LocalizationRegistry, () => Model.IsStartEndLabelVisible ?? Template.StartEndLabelVisiblity, value => Model.IsStartEndLabelVisible = value, "TrendLineTemplate_StartEndLabelVisiblity"),

                new FontPropertyItem(LocalizationRegistry, () => Model.LabelFont.ToFontModel() ?? Template.LabelFont.ToFontModel(), value => Model.LabelFont = value.ToFontTemplate(), "ChartPropertiesConstants_Common_Font", Template.LabelFont.ToFontModel()), 
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels")
            });
            // CommonInitialize also runs the chart-line base's Initialize, so nothing more is
            // needed here.
            CommonInitialize();
        }

        protected override ITrendLineTemplate GetTemplate()
        {
            return Templates.ChartLines.TrendLine;
        }
    }
}
