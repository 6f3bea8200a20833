namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    using Charts.ChartObjects;
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;
    using GALVENO.Services.Localization;

    /// <summary>
    /// Provides objects wrapper for <see cref="IChannelObject"/> template for properties extracting from.
    /// </summary>
    public class RaffRegressionChannelPropertyAdapterViewModel : ExtendingChannelPropertyAdapterViewModel<RaffRegressionChannel, IExtendingChannelTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RaffRegressionChannelPropertyAdapterViewModel"/> class.
        /// </summary>
        public RaffRegressionChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        /// <summary>
        /// Gets group title localization key.
        /// </summary>
        protected override string GroupTitleKey { get { return "ChartPropertiesConstants_ChartObjects_RaffRegressionChannel"; } }

        /// <summary>
        /// Gets chart object template.
        /// </summary>
        protected override IExtendingChannelTemplate GetTemplate()
        {
            // Returns the shared Raff regression channel template. The extending channel
            // properties handled by the base class read from and write to this instance.
            return Templates.ChannelObjects.RaffRegressionChannel;
        }
    }
}
