/*
 * Property adapter for the Fibonacci channel. It picks its template from the Fibonacci template
 * set and, in InitializeSelf, adds a label visibility switch and a lines extending choice.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.ChartObjects.Implementations.Enums;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public class FibonacciChannelPropertyAdapterViewModel : FibonacciObjectAlertHolderPropertyAdapterViewModel<FibonacciChannel, IFibonacciChannelTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciChannel";
			}
		}

		public FibonacciChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciChannelTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciChannel;
		}

		public override void InitializeSelf()
		{
			// Both editors show the model's value when it is set and otherwise the template's, and
			// they write edits to the model only. They are added before the shared level, font and
			// group title items.
			base.AddItems(
				new ShowHidePropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsLabelsVisible ?? this.Template.IsLabelsVisible,
					value => this.Model.IsLabelsVisible = value,
					"ChartPropertiesConstants_ChartObjects_Labels"),
				new LineExtendingsPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.LinesExtending ?? this.Template.LinesExtending,
					value => this.Model.LinesExtending = value,
					"ChartPropertiesConstants_ChartObjects_LinesExtending"));
		}
	}
}
