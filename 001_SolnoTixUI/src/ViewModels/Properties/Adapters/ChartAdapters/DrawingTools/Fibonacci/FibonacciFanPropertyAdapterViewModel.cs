/*
 * Property adapter for the Fibonacci fan. In InitializeSelf it adds a yes/no switch for extending
 * the fan lines and a label visibility switch.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using GALVENO.UI.ViewModels.Properties.PropertyItems;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public class FibonacciFanPropertyAdapterViewModel : FibonacciObjectAlertHolderPropertyAdapterViewModel<FibonacciFan, IFibonacciFanTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciFan";
			}
		}

		public FibonacciFanPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciFanTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciFan;
		}

		public override void InitializeSelf()
		{
			// Here line extension is a plain flag edited with YesNoPropertyItem, not a
			// LineExtendingsPropertyItem choice. Both getters prefer the model value and fall back
			// to the template when it is null.
			base.AddItems(
				new YesNoPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsExtendLines ?? this.Template.IsExtendLines,
					value => this.Model.IsExtendLines = value,
					"ChartPropertiesConstants_ChartObjects_LinesExtending"),
				new ShowHidePropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsLabelsVisible ?? this.Template.IsLabelsVisible,
					value => this.Model.IsLabelsVisible = value,
					"ChartPropertiesConstants_ChartObjects_Labels"));
		}
	}
}
