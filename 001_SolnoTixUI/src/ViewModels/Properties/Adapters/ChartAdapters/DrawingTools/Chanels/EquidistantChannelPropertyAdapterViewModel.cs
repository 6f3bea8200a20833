namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    using Charts.ChartObjects;
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;
    using GALVENO.Services.Localization;
    using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;

    /// <summary>
    /// Represents view model class whitch defines property for <see cref="EquidistantChannel.Name"/> type of chart drawings.
    /// </summary>
    public class EquidistantChannelPropertyAdapterViewModel : VectorChartLinePropertyAdapterViewModel<EquidistantChannel, IExtendibleLineTemplate>
    {
        #region Override members of the VectorChartLinePropertyAdapterViewModel<EquidistantChannel, IExtendibleLineTemplate>

        /// <summary>
        /// Gets group title localization key.
        /// </summary>
        protected override string GroupTitleKey { get { return "ChartPropertiesConstants_ChartObjects_EquidistantChannel"; } }

        /// <summary>
        /// Initialize all properties of chart object.
        /// </summary>
        public EquidistantChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        /// <summary>
        /// Gets chart diagram default template.
        /// </summary>
        protected override IExtendibleLineTemplate GetTemplate()
        {
            // Returns the shared equidistant channel template from Templates.ChannelObjects, so
            // edits made through this adapter land on that template.
            return Templates.ChannelObjects.EquidistantChannel;
        }

        #endregion
    }
}
