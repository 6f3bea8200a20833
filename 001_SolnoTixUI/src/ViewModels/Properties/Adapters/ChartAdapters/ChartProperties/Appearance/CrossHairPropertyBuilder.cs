/*
 * Builds the cross-hair property items: font, border width and colour, label colour, a labels
 * title, the line items, and four show/hide toggles. Each item holds a getter and a setter lambda
 * over the stored template, so edits in the grid write straight into it. Items are yielded lazily
 * in a fixed order.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	public class CrossHairPropertyBuilder : AppearancePropertyBuilderBase
	{
		private const string BaseKey = "ChartTemplateProperty_CrossHair";

		private const string ShowVerticalLineLabelKey = "ChartTemplateProperty_CrossHair_VerticalLineLabel";

		private const string ShowHorizontalLineLabelKey = "ChartTemplateProperty_CrossHair_HorizontalLineLabel";

		private const string ShowVerticalLineCursorKey = "ChartTemplateProperty_CrossHair_VerticalLineCursor";

		private const string ShowHorizontalLineCursorKey = "ChartTemplateProperty_CrossHair_HorizontalLineCursor";

		/// <summary>
		/// Every item built below reads and writes this template; it is checked for null at
		/// construction.
		/// </summary>
		private readonly CrossHairTemplate _template;

		protected override string SubgroupKey
		{
			get
			{
				return "ChartTemplateProperty_CrossHair";
			}
		}

		public CrossHairPropertyBuilder(ILocalizationRegistry localizationRegistry, CrossHairTemplate template) : base(localizationRegistry)
		{
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}
			this._template = template;
		}

		/// <summary>
		/// Items are produced lazily, and each enumeration builds new item objects over the same
		/// stored reference.
		/// </summary>
		protected override IEnumerable<ItemBase> BuildItems()
		{
			// The font is converted to a font model for display and back to a font template on
			// write.
			yield return new FontPropertyItem(base.LocalizationRegistry, () => this._template.Font.ToFontModel(), delegate(FontModel value)
			{
				this._template.Font = value.ToFontTemplate();
			}, "ChartPropertiesConstants_Common_Font", null);
			// The template stores an int, so it is widened to double for the numeric editor.
			yield return new NumericPropertyItem(base.LocalizationRegistry, () => (double)this._template.BorderWidth, delegate(double? value)
			{
				// The (int) cast truncates, so an entered 2.7 is stored as 2.
				this._template.BorderWidth = (int)value.Value;
			}, BorderWidthKey, null)
			{
				// The editor limits the border width to 1 through 10.
				MinValue = 1.0,
				MaxValue = 10.0
			};
			yield return new ColorPropertyItem(base.LocalizationRegistry, () => new ColorModel
			{
				Color = this._template.BorderColor.ToMediaColor()
			}, delegate(ColorModel value)
			{
				this._template.BorderColor = value.Color.ToDrawingColor();
			}, BorderColorKey);
			// The label colour is edited under the fill colour key.
			yield return new ColorPropertyItem(base.LocalizationRegistry, () => new ColorModel
			{
				Color = this._template.LabelColor.ToMediaColor()
			}, delegate(ColorModel value)
			{
				this._template.LabelColor = value.Color.ToDrawingColor();
			}, FillColorKey);
			yield return new GroupTitlePropertyItem(base.LocalizationRegistry, "ChartTemplateProperty_CrossHair_Labels");
			// Enumerable.Reverse buffers all the line items and yields them last to first. If
			// BuildLineItems returns style, colour and width, they appear as width, colour and
			// style.
			foreach (ItemBase current in Enumerable.Reverse<ItemBase>(base.BuildLineItems(this._template.Line, "ChartTemplateProperty_LineStyle", "ChartPropertiesConstants_Common_LineColor", "ChartPropertiesConstants_Common_LineWidth")))
			{
				yield return current;
			}
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowVerticalLineLabel, delegate(bool? v)
			{
				// GetValueOrDefault turns a null choice into false, so the label is hidden. The
				// three toggles below do the same.
				this._template.ShowVerticalLineLabel = v.GetValueOrDefault();
			}, "ChartTemplateProperty_CrossHair_VerticalLineLabel");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowHorizontalLineLabel, delegate(bool? v)
			{
				this._template.ShowHorizontalLineLabel = v.GetValueOrDefault();
			}, "ChartTemplateProperty_CrossHair_HorizontalLineLabel");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowVerticalLineCursor, delegate(bool? v)
			{
				this._template.ShowVerticalLineCursor = v.GetValueOrDefault();
			}, "ChartTemplateProperty_CrossHair_VerticalLineCursor");
			yield return new ShowHidePropertyItem(base.LocalizationRegistry, () => this._template.ShowHorizontalLineCursor, delegate(bool? v)
			{
				this._template.ShowHorizontalLineCursor = v.GetValueOrDefault();
			}, "ChartTemplateProperty_CrossHair_HorizontalLineCursor");
			yield break;
		}
	}
}
