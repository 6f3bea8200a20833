/*
 * Property adapter for the Fibonacci time extension. It is sealed and derives straight from the
 * Fibonacci base rather than the alert holder, so no alert items are added for it.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public sealed class FibonacciTimeExtensionPropertyAdapterViewModel : FibonacciObjectPropertyAdapterViewModel<FibonacciTimeExtension, IFibonacciTimeExtensionTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciFan";
			}
		}

		public FibonacciTimeExtensionPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciTimeExtensionTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciTimeExtension;
		}

		public override void Initialize()
		{
			// The label switch is added before calling the base, so it comes ahead of the level,
			// font and group title items. A null model value shows the template's value.
			base.AddItems(
				new ShowHidePropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsLabelsVisible ?? Template.IsLabelsVisible,
					value => this.Model.IsLabelsVisible = value,
					"ChartPropertiesConstants_ChartObjects_Labels"));

			base.Initialize();
		}
	}
}
