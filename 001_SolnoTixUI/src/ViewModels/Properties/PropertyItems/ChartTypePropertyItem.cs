/*
 * Lists the chart types from the factory's CreateChartTypes as choices of a selection item,
 * pairing each entry's Name with its Type. The choices are bound to the given getter and setter.
 */
using System;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class ChartTypePropertyItem : SelectionPropertyItem<ChartType>
	{
		public ChartTypePropertyItem(ILocalizationRegistry localizationRegistry, Func<ChartType> getter, Action<ChartType> setter, string name, IListItemFactory listItemFactory)
			: base(localizationRegistry, getter, setter, name, listItemFactory.CreateChartTypes().Select(i => new ItemModel<ChartType>(i.Name, i.Type)))
		{
		}
	}
}
