/*
 * Property dialog for standard error channels, built on the deviation channel adapter. It chooses
 * only the template and the localization keys for the deviation label and the group title, so
 * every editable property comes from the base adapter working on the template returned here.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
    using IxneDor.Interfaces.Localization;
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;

    public sealed class StandardErrorChannelPropertyAdapterViewModel
        : DeviationChannelPropertyAdapterViewModel<StandardErrorChannel, IDeviationChannelTemplate>
    {
        #region constructors

        public StandardErrorChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        #endregion constructors

        /// <summary>
        /// Gets chart templates for standard error channel (<see cref="StandardErrorChannel"/>)
        /// </summary>
        /// <returns>chart templates for standard error channel</returns>
        protected override IDeviationChannelTemplate GetTemplate()
        {
            // Called lazily through the base Template property and read through Templates, which
            // needs TemplateService, so the adapter must be attached to a chart first.
            return Templates.ChannelObjects.StandardErrorChannel;
        }

        protected override string DeviationKey
        {
            // Labels the deviation setting with the standard error key for this channel type.
            get { return "ChartPropertiesConstants_ChartObjects_Channels_StandardError"; }
        }

        protected override string GroupTitleKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_StandardErrorChannel"; }
        }
    }
}
