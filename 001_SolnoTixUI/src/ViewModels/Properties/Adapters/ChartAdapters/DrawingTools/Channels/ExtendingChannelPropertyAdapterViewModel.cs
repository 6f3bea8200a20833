/*
 * Shared adapter for channels that can extend their lines. Initialize runs a fixed sequence: alert
 * items for the model, the AddChannelItems hook, the extending editor, and then
 * ChannelObjectPropertyAdapterViewModel.Initialize for the line source and base line items.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public abstract class ExtendingChannelPropertyAdapterViewModel<TObject, TTemplate> : ChannelObjectPropertyAdapterViewModel<TObject, TTemplate>
		where TObject : ExtendingChannelBase
		where TTemplate : IExtendingChannelTemplate
	{
		protected ExtendingChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		/// <summary>
		/// Hook for subclasses, empty here. It is called after the alert items and before the
		/// extending item, so items added by overrides land in that slot.
		/// </summary>
		protected virtual void AddChannelItems()
		{
		}

		public override void Initialize()
		{
			this.InitializeAlert(Model);

			this.AddChannelItems();

			this.AddItems(
				new LineExtendingsPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.Extending ?? this.Template.Extending,
					value => this.Model.Extending = value,
					"ChartPropertiesConstants_ChartObjects_LineExtending"));

			base.Initialize();
		}
	}
}
