/*
 * Adapter for the Raff regression channel. It takes every editor from the extending-channel chain
 * and only names its group title and picks its template from Templates.ChannelObjects.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;

	public class RaffRegressionChannelPropertyAdapterViewModel : ExtendingChannelPropertyAdapterViewModel<RaffRegressionChannel, IExtendingChannelTemplate>
	{
		public RaffRegressionChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_RaffRegressionChannel";
			}
		}

		protected override IExtendingChannelTemplate GetTemplate()
		{
			return Templates.ChannelObjects.RaffRegressionChannel;
		}
	}
}
