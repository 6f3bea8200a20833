using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.ChartObjects.Implementations; 
using SolnoTix.Charts.Templates.Interfaces;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    /// <summary>
    /// Free hand drawing tool property adapter view model.
    /// </summary>
    public class FreeHandPropertyAdapterViewModel : ChartLinePropertyAdapterViewModel<FreeHand, ILineTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeHandPropertyAdapterViewModel"/> class.
        /// </summary>
        public FreeHandPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns></returns>
        protected override ILineTemplate GetTemplate()
        {
            // Free-hand drawings take their defaults from the free-hand entry of the line
            // templates; only the title key and this template differ from the base line adapter.
            return Templates.ChartLines.FreeHand;
        }

        /// <summary>
        /// Gets the key of the group title
        /// </summary>
        protected override string GroupTitleKey
        {
            // This localization key belongs to the drawing tools group, unlike the chart object
            // keys used by the other line adapters.
            get { return "InstrumentChart_DrawingTools_FreeHand"; }
        }
    }
}
