/*
 * Builds the line-dot chart type items under the bars group: dot colour, line width, down colour
 * and up colour. BuildItems returns them eagerly as an array. Each item reads and writes the
 * stored template through lambdas.
 */
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTypes
{
	public class LineDotGroupPropertyBuilder : SubGroupPropertyBuilderBase
	{
		/// <summary>
		/// These internal constants repeat the literals used in the key properties and in
		/// BuildItems, so a change must be made in both places.
		/// </summary>
		internal const string GroupKeyValue = "ChartTemplateProperty_Bars";

		internal const string SubGroupKeyValue = "ChartType_LineDot";

		internal const string DotColorKey = "ChartTemplateProperty_Bars_DotColor";

		internal const string DownColorKey = "ChartTemplateProperty_Bars_DownColor";

		internal const string UpColorKey = "ChartTemplateProperty_Bars_UpColor";

		private readonly LineDotTemplate _template;

		protected override string GroupKey
		{
			get
			{
				return "ChartTemplateProperty_Bars";
			}
		}

		protected override string SubgroupKey
		{
			get
			{
				return "ChartType_LineDot";
			}
		}

		/// <summary>
		/// There is no null check, so a null template fails only when an item's lambda runs.
		/// </summary>
		public LineDotGroupPropertyBuilder(ILocalizationRegistry localizationRegistry, LineDotTemplate template) : base(localizationRegistry)
		{
			this._template = template;
		}

		/// <summary>
		/// A new array is built on each call, so repeated calls give new item objects over the same
		/// template reference.
		/// </summary>
		protected override IEnumerable<ItemBase> BuildItems()
		{
			return new ItemBase[]
			{
				new ColorPropertyItem(base.LocalizationRegistry, () => new ColorModel
				{
					Color = this._template.DotColor.ToMediaColor()
				}, delegate(ColorModel value)
				{
					// Media colours from the editor are converted to drawing colours for the
					// template, and back in the getter.
					this._template.DotColor = value.Color.ToDrawingColor();
				}, "ChartTemplateProperty_Bars_DotColor"),
				new NumericPropertyItem(base.LocalizationRegistry, () => this._template.LineWidth, delegate(double? value)
				{
					// A null value leaves the width unchanged. Otherwise the (int) cast truncates,
					// so 3.6 is stored as 3.
					if (value.HasValue)
					{
						this._template.LineWidth = (int)value.Value;
					}
				}, "ChartPropertiesConstants_Common_LineWidth", null)
				{
					// The editor limits the line width to 1 through 10.
					MinValue = 1.0,
					MaxValue = 10.0
				},
				new ColorPropertyItem(base.LocalizationRegistry, () => new ColorModel
				{
					Color = this._template.DownColor.ToMediaColor()
				}, delegate(ColorModel value)
				{
					this._template.DownColor = value.Color.ToDrawingColor();
				}, "ChartTemplateProperty_Bars_DownColor"),
				new ColorPropertyItem(base.LocalizationRegistry, () => new ColorModel
				{
					Color = this._template.UpColor.ToMediaColor()
				}, delegate(ColorModel value)
				{
					this._template.UpColor = value.Color.ToDrawingColor();
				}, "ChartTemplateProperty_Bars_UpColor")
			};
		}
	}
}
