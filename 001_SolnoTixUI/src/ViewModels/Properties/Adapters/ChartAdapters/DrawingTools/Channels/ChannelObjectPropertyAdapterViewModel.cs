/*
 * Extends the line property adapter for channel drawing objects with an editor for the channel's
 * line source, which it adds on top of the line items that the base class adds.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public abstract class ChannelObjectPropertyAdapterViewModel<TObject, TTemplate> : ChartLinePropertyAdapterViewModel<TObject, TTemplate>
		where TObject : ChannelObjectBase
		where TTemplate : IChannelObjectTemplate
	{
		protected ChannelObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		public override void Initialize()
		{
			// This runs before base.Initialize, so this item comes ahead of the base line items. A
			// null Model.LineSource shows the template's value, and an edit writes only to the
			// model.
			base.AddItems(
				new LineSourcesPropertyItem(
					this.LocalizationRegistry,
					() => Model.LineSource ?? this.Template.LineSource,
					value => this.Model.LineSource = value,
					"ChartPropertiesConstants_ChartObjects_Channels_LineSource"));

			base.Initialize();
		}
	}
}
