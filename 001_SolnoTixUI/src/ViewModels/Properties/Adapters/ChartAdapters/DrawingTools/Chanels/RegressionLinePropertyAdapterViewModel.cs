namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    using Charts.ChartObjects;
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;
    using GALVENO.Services.Localization;

    /// <summary>
    /// Represents view model class whitch defines property for <see cref="RegressionLine.Name"/> type of chart drawings.
    /// </summary>
    public class RegressionLinePropertyAdapterViewModel : ChannelObjectPropertyAdapterViewModel<RegressionLine, IChannelObjectTemplate>
    {
        #region Override members of the ChannelObjectPropertyAdapterViewModel<RegressionLine, IChannelObjectTemplate>

        /// <summary>
        /// Gets group title localization key.
        /// </summary>
        protected override string GroupTitleKey { get { return "ChartPropertiesConstants_ChartObjects_RegressionLine"; } }

        /// <summary>
        /// Initialize all properties of chart object.
        /// </summary>
        public RegressionLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        /// <summary>
        /// Gets chart diagram default template.
        /// </summary>
        protected override IChannelObjectTemplate GetTemplate()
        {
            // Returns the shared regression line template, the object whose values the channel
            // property editors read and write.
            return Templates.ChannelObjects.RegressionLine;
        }

        #endregion
    }
}
