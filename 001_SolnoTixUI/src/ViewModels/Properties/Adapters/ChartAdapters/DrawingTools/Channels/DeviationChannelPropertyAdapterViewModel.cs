/*
 * Adds a numeric deviation editor to channel adapters whose objects carry a deviation. It hooks
 * into AddChannelItems, so it runs inside ExtendingChannelPropertyAdapterViewModel.Initialize
 * before the extending and line source items. Subclasses supply the label through DeviationKey.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public abstract class DeviationChannelPropertyAdapterViewModel<TObject, TTemplate> : ExtendingChannelPropertyAdapterViewModel<TObject, TTemplate>
		where TObject : DeviationChannelBase
		where TTemplate : IDeviationChannelTemplate
	{
		protected abstract string DeviationKey
		{
			get;
		}

		protected DeviationChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		protected override void AddChannelItems()
		{
			base.AddChannelItems();

			// The value is limited to 0.01–100 in steps of 0.01 and shown with two decimals. If
			// Model.Deviation is null and the template holds 2, the editor shows 2; entering 2.5
			// stores 2.5 on the model only.
			base.AddItems(
				new NumericPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.Deviation ?? Template.Deviation,
					value => Model.Deviation = value,
					DeviationKey)
				{
					MinValue = 0.01,
					MaxValue = 100,
					Increment = 0.01,
					FormatInfo = DataFormatter.GetNumberFormat(2),
				});
		}
	}
}
