/*
 * Property dialog for standard deviation channels, built on the deviation channel adapter. It
 * chooses only the template and the localization keys for the deviation label and the group title,
 * so every editable property comes from the base adapter working on the template returned here.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
    public sealed class StandardDeviationChannelPropertyAdapterViewModel
        : DeviationChannelPropertyAdapterViewModel<StandardDeviationChannel, IDeviationChannelTemplate>
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public StandardDeviationChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        #endregion constructors

        /// <summary>
        /// Gets chart templates for standard deviation channel (<see cref="StandardDeviationChannel"/>)
        /// </summary>
        /// <returns>chart templates for standard deviation channel</returns>
        protected override IDeviationChannelTemplate GetTemplate()
        {
            // Called lazily through the base Template property and read through Templates, which
            // needs TemplateService, so the adapter must be attached to a chart first.
            return Templates.ChannelObjects.StandardDeviationChannel;
        }

        /// <summary>
        /// Deviation switch label key
        /// </summary>
        protected override string DeviationKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_Channels_Deviation"; }
        }

        protected override string GroupTitleKey
        {
            // Localization key for the group title of the standard deviation channel properties.
            get { return "ChartPropertiesConstants_ChartObjects_StandardDeviationChannel"; }
        }
    }
}
