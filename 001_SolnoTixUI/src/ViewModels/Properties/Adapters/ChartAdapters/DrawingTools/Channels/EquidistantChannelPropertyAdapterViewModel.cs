/*
 * Property adapter for the equidistant channel. It is built on the vector line adapter rather than
 * the channel bases, so the channel Initialize chains in this folder do not run for it. It
 * supplies only its group title key and its template from Templates.ChannelObjects.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;

	public class EquidistantChannelPropertyAdapterViewModel : VectorChartLinePropertyAdapterViewModel<EquidistantChannel, IExtendibleLineTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_EquidistantChannel";
			}
		}

		public EquidistantChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IExtendibleLineTemplate GetTemplate()
		{
			return Templates.ChannelObjects.EquidistantChannel;
		}
	}
}
