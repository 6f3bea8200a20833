/*
 * Property dialog for regression lines. It reuses the channel object adapter and supplies only the
 * group title key and the regression line template taken from the chart object templates, so the
 * editable properties are the ones that adapter builds for a channel template.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
    using IxneDor.Interfaces.Localization;
    using Charts.ChartObjects.Implementations;
    using Charts.Templates.ChartObjects;

    public class RegressionLinePropertyAdapterViewModel
        : ChannelObjectPropertyAdapterViewModel<RegressionLine, IChannelObjectTemplate>
    {
        #region constructors

        public RegressionLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        #endregion constructors

        protected override string GroupTitleKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_RegressionLine"; }
        }

        /// <summary>
        /// Gets chart templates for regression line (<see cref="RegressionLine"/>)
        /// </summary>
        /// <returns>chart templates for regression line</returns>
        protected override IChannelObjectTemplate GetTemplate()
        {
            // Called on first Template access and read through Templates, which needs
            // TemplateService, so the adapter must be attached to a chart first.
            return Templates.ChannelObjects.RegressionLine;
        }
    }
}
