/*
 * Builds the eight show/hide toggles of a chart template, from price-level line to cross hair,
 * each reading and writing one bool on the stored template. Items are yielded lazily in a fixed
 * order.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using System.Collections.Generic;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	internal class ShowHidePropertyBuilder : AppearancePropertyBuilderBase
	{
		private readonly ShowHideTemplate _template;

		private const string BaseKey = "ChartTemplateProperty_ShowHide";

		private const string ChartToolbarKey = "ChartTemplateProperty_ShowHide_ChartToolbar";

		private const string StatusLineKey = "ChartTemplateProperty_ShowHide_StatusLine";

		private const string RateLineKey = "ChartTemplateProperty_ShowHide_RateLine";

		private const string HorizontalLineKey = "ChartTemplateProperty_ShowHide_HorizontalLine";

		protected override string SubgroupKey
		{
			get
			{
				return "ChartTemplateProperty_ShowHide";
			}
		}

		/// <summary>
		/// The template is stored without a null check, so a null one shows up only when an item
		/// first reads or writes it.
		/// </summary>
		public ShowHidePropertyBuilder(ILocalizationRegistry localizationRegistry, ShowHideTemplate template) : base(localizationRegistry)
		{
			this._template = template;
		}

		protected override IEnumerable<ItemBase> BuildItems()
		{
			// A null choice maps to true here and for the high/low zone toggle. For the six
			// toggles after them, null maps to false.
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowHorizontalLinePriceLevel, delegate(bool? value)
			{
				this._template.ShowHorizontalLinePriceLevel = (value ?? true);
			}, "ChartTemplateProperty_ShowHide_HorizontalLine");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowHighLowZone, delegate(bool? value)
			{
				// The high/low zone toggle is labelled with the domain period key.
				this._template.ShowHighLowZone = (value ?? true);
			}, "InstrumentChart_View_DomainPeriod");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowChartToolbar, delegate(bool? value)
			{
				// GetValueOrDefault gives false on null, so a cleared choice hides the toolbar.
				this._template.ShowChartToolbar = value.GetValueOrDefault();
			}, "ChartTemplateProperty_ShowHide_ChartToolbar");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowStatusLine, delegate(bool? value)
			{
				this._template.ShowStatusLine = value.GetValueOrDefault();
			}, "ChartTemplateProperty_ShowHide_StatusLine");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowGridLines, delegate(bool? value)
			{
				this._template.ShowGridLines = value.GetValueOrDefault();
			}, "InstrumentChart_View_GridLines");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowCurrentRateLine, delegate(bool? value)
			{
				this._template.ShowCurrentRateLine = value.GetValueOrDefault();
			}, "ChartTemplateProperty_ShowHide_RateLine");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowQuotesPanel, delegate(bool? value)
			{
				this._template.ShowQuotesPanel = value.GetValueOrDefault();
			}, "InstrumentChart_View_QuoteView");
			// Last item; the cross-hair toggle here is separate from the cross-hair settings
			// sub-group.
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowCrossHair, delegate(bool? value)
			{
				this._template.ShowCrossHair = value.GetValueOrDefault();
			}, "InstrumentChart_View_CrossHair");
			yield break;
		}
	}
}
