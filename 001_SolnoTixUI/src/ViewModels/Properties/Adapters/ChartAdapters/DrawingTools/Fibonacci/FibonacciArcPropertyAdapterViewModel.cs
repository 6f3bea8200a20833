/*
 * Property adapter for the Fibonacci arc. Its InitializeSelf is called from the alert-holder
 * Initialize, between the alert items and the shared Fibonacci items. It adds a base scale editor,
 * a full-arc switch and a label visibility switch.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Helpers;
	using IxneDor.Interfaces.Localization;
	using SolnoTix;
	using GALVENO.UI.ViewModels.Properties.PropertyItems;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.ChartObjects.Implementations.Enums;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public class FibonacciArcPropertyAdapterViewModel : FibonacciObjectAlertHolderPropertyAdapterViewModel<FibonacciArc, IFibonacciArcTemplate>
	{
		protected override string GroupTitleKey
		{
			get
			{
				return "ChartPropertiesConstants_ChartObjects_FibonacciArc";
			}
		}

		public FibonacciArcPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		protected override IFibonacciArcTemplate GetTemplate()
		{
			return FibonacciObjects.FibonacciArc;
		}

		public override void InitializeSelf()
		{
			// Scale is read straight from the model with no template fallback and converted from
			// decimal to double for the editor. The format and step follow DecimalPlaces, and the
			// range spans the decimal limits.
			base.AddItems(
				new NumericPropertyItem(this.LocalizationRegistry, () => (double)this.Model.Scale, value => 
				{
					// A cleared field yields null and is ignored, so Scale keeps its last value
					// instead of being reset.
					if (value.HasValue)
					{
						this.Model.Scale = (decimal)value;
					}
				}, "ChartPropertiesConstants_ChartObjects_BaseScale")
				{
					FormatInfo = DataFormatter.GetNumberFormat(this.DecimalPlaces),
					Increment = (double)PipsHelper.ToPipSize(this.DecimalPlaces),
					MinValue = (double)decimal.MinValue,
					MaxValue = (double)decimal.MaxValue
				},
				new YesNoPropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsFull ?? this.Template.IsFull,
					value => this.Model.IsFull = value,
					"ChartPropertiesConstants_ChartObjects_DrawFullArc"),
				new ShowHidePropertyItem(
					this.LocalizationRegistry,
					() => this.Model.IsLabelsVisible ?? this.Template.IsLabelsVisible,
					value => this.Model.IsLabelsVisible = value,
					"ChartPropertiesConstants_ChartObjects_Labels"));
		}
	}
}
