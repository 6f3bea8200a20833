/*
 * Builds the miscellaneous appearance items: right margin, auto-scroll, one-to-one scale, Y-axis
 * auto-size and the auto-size bounds mode. Each item reads and writes the stored template through
 * lambdas. Items are yielded lazily in that order.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using System;
using System.Collections.Generic;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	public class MiscellaneousPropertyBuilder : AppearancePropertyBuilderBase
	{
		/// <summary>
		/// The sub-group is labelled with a global settings key, not a chart template key.
		/// </summary>
		private const string MiscellaneousGroupKey = "GlobalSettingsProperty_Miscellaneous";

		private const string AutoScrollKey = "ChartTemplateProperty_Autoscroll";

		private const string RightMarginKey = "ChartProperties_RightMargin";

		private readonly MiscellaneousTemplate _template;

		protected override string SubgroupKey
		{
			get
			{
				return "GlobalSettingsProperty_Miscellaneous";
			}
		}

		public MiscellaneousPropertyBuilder(ILocalizationRegistry localizationRegistry, MiscellaneousTemplate template) : base(localizationRegistry)
		{
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}
			this._template = template;
		}

		protected override IEnumerable<ItemBase> BuildItems()
		{
			// The margin is edited as a double within 0 to 200. The (int) cast truncates, so 12.9
			// is stored as 12.
			yield return new NumericPropertyItem(base.LocalizationRegistry, () => (double)this._template.RightMargin, delegate(double? value)
			{
				this._template.RightMargin = (int)value.Value;
			}, "ChartProperties_RightMargin", null)
			{
				MinValue = 0.0,
				MaxValue = 200.0
			};
			yield return new YesNoPropertyItem(base.LocalizationRegistry, () => this._template.IsAutoScroll, delegate(bool? value)
			{
				// A null choice becomes false, turning auto-scroll off. The next two toggles
				// behave the same way.
				this._template.IsAutoScroll = value.GetValueOrDefault();
			}, "ChartTemplateProperty_Autoscroll");
			yield return new YesNoPropertyItem(base.LocalizationRegistry, () => this._template.IsScaleOneToOne, delegate(bool? value)
			{
				this._template.IsScaleOneToOne = value.GetValueOrDefault();
			}, "ChartProperties_Apperance_Miscelanous_ScaleOneToOne");
			yield return new YesNoPropertyItem(base.LocalizationRegistry, () => this._template.IsAutoSizeYAxis, delegate(bool? value)
			{
				this._template.IsAutoSizeYAxis = value.GetValueOrDefault();
			}, "InstrumentChart_View_AutoSizeYAxis");
			// The choices come from GetModels for the bounds enum. The setter casts the chosen
			// Enum back, so it must be an AutoSizeYMinMaxBounds value.
			yield return new EnumPropertyItem(base.LocalizationRegistry, () => this._template.AutoSizeYMinMaxBounds, delegate(Enum v)
			{
				this._template.AutoSizeYMinMaxBounds = (AutoSizeYMinMaxBounds)v;
			}, "ChartProperties_Apperance_Miscelanous_AutoSizeYMinMaxBounds", base.GetModels<AutoSizeYMinMaxBounds>());
			yield break;
		}
	}
}
