namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;
    using GALVENO.Services.Localization;
    using SolnoTix.Charts;

    /// <summary>
    /// Represents view model class whitch defines property for <see cref="StandardDeviationChannel.Name"/> type of chart drawings.
    /// </summary>
    public sealed class StandardDeviationChannelPropertyAdapterViewModel : DeviationChannelPropertyAdapterViewModel<StandardDeviationChannel, IDeviationChannelTemplate>
    {
        #region Override members of the DeviationChannelPropertyAdapterViewModel<StandardDeviationChannel, IDeviationChannelTemplate>

        /// <summary>
        /// Fabric method. Returns standard deviation channel template, configured previously.
        /// </summary>
        protected override IDeviationChannelTemplate GetTemplate()
        {
            // Returns the shared standard deviation channel template. The deviation editor in the
            // base class is labelled by DeviationKey below.
            return Templates.ChannelObjects.StandardDeviationChannel;
        }

        /// <summary>
        /// Gets deviation localization key.
        /// </summary>
        protected override string DeviationKey { get { return "ChartPropertiesConstants_ChartObjects_Channels_Deviation"; } }

        /// <summary>
        /// Gets group title localization key.
        /// </summary>
        protected override string GroupTitleKey { get { return "ChartPropertiesConstants_ChartObjects_StandardDeviationChannel"; } }

        /// <summary>
        /// Initialize all properties of chart object.
        /// </summary>
        public StandardDeviationChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        #endregion
    }
}
