/*
 * Shows a Gann line's properties: its alert and Gann calculation items, a line-extension choice,
 * then the shared line items. Defaults come from the Gann line template.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Gann
{
    public class GannLinePropertyAdapterViewModel : GannObjectPropertyAdapterViewModel<GannLine>
    {
        protected override string GroupTitleKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_GannLine"; }
        }
        public GannLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        { }

        protected override ILineTemplate GetTemplate()
        {
            return Templates.GannObjects.GannLine.Line;
        }

        public override void Initialize()
        {
            InitializeAlert(Model);
            InitializeCalculations();
            // Unlike the other settings, extension reads only Model.Extending with no template
            // fallback. A null from the editor is ignored, so the current extension stays.
            AddItems(new[]
            {
                new LineExtendingsPropertyItem(LocalizationRegistry, () => Model.Extending, value =>
                {
                    if (value.HasValue) Model.Extending = value.Value;
                }, "ChartPropertiesConstants_ChartObjects_LineExtending")
            });
            base.Initialize();
        }
    }
}
