/*
 * Common adapter for Fibonacci drawing objects. Once attached to a chart, it keeps the chart's
 * Fibonacci template set, from which subclasses pick their template. Its Initialize adds the level
 * table, the label font editor and the group title before the chart object base initializes.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using GALVENO.UI.ViewModels.Properties.PropertyItems;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces.ChartObjects;
	using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
	using SolnoTix.UI.ViewModels.Properties.Helpers;
	using SolnoTix.UI.ViewModels.Properties.PropertyItems;

	public abstract class FibonacciObjectPropertyAdapterViewModel<TObject, TTemplate> : ChartObjectPropertyAdapterViewModel<TObject, TTemplate>
		where TObject : MultiLineObjectBase
		where TTemplate : IFibonacciObjectTemplate
	{
		protected abstract string GroupTitleKey
		{
			get;
		}

		/// <summary>
		/// This is assigned only in AttachToChart, so GetTemplate overrides that read it need the
		/// adapter to be attached first.
		/// </summary>
		protected IFibonacciObjectTemplates FibonacciObjects
		{
			get;
			private set;
		}

		protected FibonacciObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		public override void AttachToChart(IInstrumentChartViewModel model)
		{
			base.AttachToChart(model);

			this.FibonacciObjects = this.Templates.FibonacciObjects;
		}

		public override void Initialize()
		{
			// Levels are converted to editable models with the current localization provider and
			// the template, and converted back on edit. The font falls back to the template font
			// when the model has none.
			this.AddItems(
				new LevelLinesItem(
					this.LocalizationRegistry,
					() => this.Model.ToModels(this.LocalizationRegistry.CurrentProvider, this.Template),
					value => this.Model.FromModels(value, this.Template),
					"ChartPropertiesConstants_ChartObjects_Percentage"),
				new FontPropertyItem(this.LocalizationRegistry, () => ModelHelper.ToFontModel(Model.LabelFont) ?? ModelHelper.ToFontModel(Template.LabelFont),
					value => this.Model.LabelFont = ModelHelper.ToFontTemplate(value), "ChartPropertiesConstants_Common_Font"),
				new GroupTitlePropertyItem(this.LocalizationRegistry, this.GroupTitleKey));

			base.Initialize();
		}
	}
}
