/*
 * Builds one period-selection item for each high/low zone in the template, using as its label the
 * name of the matching interval from the list item factory. Intervals are fetched once, at
 * construction. Items are built eagerly when BuildItems is called, and returned newest-first.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	public class HighLowZonesPropertyBuilder : AppearancePropertyBuilderBase
	{
		private const string HighLowZonesGroupKey = "ChartTemplateProperty_HighLowZones";

		private readonly HighLowZonesTemplate _template;

		private readonly IListItemFactory _listItemFactory;

		private readonly IEnumerable<IntervalInfo> _intervals;

		protected override string SubgroupKey
		{
			get
			{
				return "ChartTemplateProperty_HighLowZones";
			}
		}

		public HighLowZonesPropertyBuilder(ILocalizationRegistry localizationRegistry, HighLowZonesTemplate template, IListItemFactory listItemFactory) : base(localizationRegistry)
		{
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}
			if (listItemFactory == null)
			{
				throw new ArgumentNullException("listItemFactory");
			}
			this._template = template;
			this._listItemFactory = listItemFactory;
			// Fetched once here; BuildItems searches this sequence for each zone key.
			this._intervals = listItemFactory.CreateIntervals();
		}

		protected override IEnumerable<ItemBase> BuildItems()
		{
			List<ItemBase> properties = new List<ItemBase>();
			this._template.Zones.ForEach(delegate(KeyValuePair<PeriodType, PeriodType> i)
			{
				// A zone whose key has no matching interval is skipped and gets no item.
				IntervalInfo intervalInfo = this._intervals.FirstOrDefault((IntervalInfo x) => x.Period == i.Key);
				if (intervalInfo != null)
				{
					// Inserting at index 0 reverses the order: zones A, B and C become items C, B
					// and A. The getter looks up the zone by key on each read, so it shows the
					// current value. The setter casts Zones to Dictionary, so Zones must be a
					// Dictionary at run time.
					properties.Insert(0, new DomainPeriodPropertyItem(() => this._template.Zones.First((KeyValuePair<PeriodType, PeriodType> z) => z.Key == i.Key).Value, delegate(PeriodType value)
					{
						((Dictionary<PeriodType, PeriodType>)this._template.Zones)[i.Key] = value;
					}, intervalInfo.FullName, this._listItemFactory, i.Key));
				}
			});
			// Unlike the yield-based builders, all items already exist when this returns.
			return properties.ToArray();
		}
	}
}
