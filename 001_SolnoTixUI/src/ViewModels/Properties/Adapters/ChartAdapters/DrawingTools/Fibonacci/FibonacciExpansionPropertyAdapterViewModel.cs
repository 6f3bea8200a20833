/*
 * Property adapter for the Fibonacci expansion. It shares the horizontal linear template type with
 * the retracement adapter. It adds three extending choices, for price labels, percent labels and
 * the level lines, each backed by its own nullable model property.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public class FibonacciExpansionPropertyAdapterViewModel : FibonacciObjectAlertHolderPropertyAdapterViewModel<FibonacciExpansion, IFibonacciHorizontalLinearObjectTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciExpansion";
			}
		}

		public FibonacciExpansionPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciHorizontalLinearObjectTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciExpansion;
		}

		public override void InitializeSelf()
		{
			// Each getter falls back to the template when the model property is null, so an object
			// that never had a value shows the template default. Setting a value stores it on the
			// model and leaves the template unchanged.
			base.AddItems(
				new LineExtendingsPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.PricesExtending ?? this.Template.PricesExtending,
					value => this.Model.PricesExtending = value,
					"ChartPropertiesConstants_ChartObjects_ShowPriceLabels"),
				new LineExtendingsPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.PercentsExtending ?? this.Template.PercentsExtending,
					value => this.Model.PercentsExtending = value,
					"ChartPropertiesConstants_ChartObjects_ShowPercentLabels"),
				new LineExtendingsPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.LinesExtending ?? this.Template.LinesExtending,
					value => this.Model.LinesExtending = value,
					"ChartPropertiesConstants_ChartObjects_LinesExtending"));
		}
	}
}
