/*
 * Property adapter for the Fibonacci retracement, built like the expansion adapter. It uses the
 * same template type and adds three extending choices, for price labels, percent labels and level
 * lines, through InitializeSelf.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public class FibonacciRetracementPropertyAdapterViewModel : FibonacciObjectAlertHolderPropertyAdapterViewModel<FibonacciRetracement, IFibonacciHorizontalLinearObjectTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciRetracement";
			}
		}

		public FibonacciRetracementPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciHorizontalLinearObjectTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciRetracement;
		}

		public override void InitializeSelf()
		{
			// The three items go in this order, ahead of the shared level, font and title items.
			// Each reads the model property and uses the template's value only when that property
			// is null, and edits write to the model.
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
