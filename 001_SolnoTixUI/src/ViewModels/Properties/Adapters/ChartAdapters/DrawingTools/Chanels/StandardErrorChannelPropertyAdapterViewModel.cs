namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;
    using GALVENO.Services.Localization;
    using SolnoTix.Charts;

    /// <summary>
    /// Represents view model class whitch defines property for <see cref="StandardErrorChannel.Name"/> type of chart drawings.
    /// </summary>
    public sealed class StandardErrorChannelPropertyAdapterViewModel : DeviationChannelPropertyAdapterViewModel<StandardErrorChannel, IDeviationChannelTemplate>
    {
        #region Override members of the DeviationChannelPropertyAdapterViewModel<StandardErrorChannel, IDeviationChannelTemplate>

        /// <summary>
        /// Returns the shared standard error channel template. It has the same template type as the
        /// standard deviation channel and differs only in its keys.
        /// </summary>
        protected override IDeviationChannelTemplate GetTemplate()
        {
            // Returns the shared template object as it is, so changes made in the dialog go
            // straight to it.
            return Templates.ChannelObjects.StandardErrorChannel;
        }

        /// <summary>
        /// Gets deviation localization key.
        /// </summary>
        protected override string DeviationKey { get { return "ChartPropertiesConstants_ChartObjects_Channels_StandardError"; } }

        /// <summary>
        /// Gets group title localization key.
        /// </summary>
        protected override string GroupTitleKey { get { return "ChartPropertiesConstants_ChartObjects_StandardErrorChannel"; } }

        /// <summary>
        /// Initialize all properties of chart object.
        /// </summary>
        public StandardErrorChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        #endregion
    }
}
