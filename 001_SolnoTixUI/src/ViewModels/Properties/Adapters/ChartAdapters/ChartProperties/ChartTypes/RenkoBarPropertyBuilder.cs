/*
 * Adds a Renko box-size item ahead of the items built by the base bar builder, reading and writing
 * the stored Renko template.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;
using System.Linq;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTypes
{
	public class RenkoBarPropertyBuilder : ExtendedBarPropertyBuilder
	{
		internal const string BoxSizeKey = "Text_BoxSize";

		internal const int BoxMinValue = 1;

		private readonly RenkoBarTemplate _template;

		public RenkoBarPropertyBuilder(ILocalizationRegistry localizationRegistry, RenkoBarTemplate template, string subGroupKey) : base(localizationRegistry, template, subGroupKey)
		{
			this._template = template;
		}

		/// <summary>
		/// Concat is lazy, so the base items are built only when the result is enumerated, and the
		/// box size always comes first.
		/// </summary>
		protected override IEnumerable<ItemBase> BuildItems()
		{
			return new ItemBase[]
			{
				new NumericPropertyItem(base.LocalizationRegistry, () => (double)this._template.BoxSize, delegate(double? value)
				{
					// A null value leaves the box size unchanged. Otherwise it is truncated, so
					// 4.8 becomes 4.
					if (value.HasValue)
					{
						this._template.BoxSize = (int)value.Value;
					}
				}, "Text_BoxSize", null)
				{
					// Only a minimum of 1 is set; no maximum is given.
					MinValue = 1.0
				}
			}.Concat(base.BuildItems());
		}
	}
}
