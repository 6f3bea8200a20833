/*
 * A property item whose value is a sequence of ExtendedLevelLineModel. It wires the getter and
 * setter to the base PropertyItem and passes null as the last constructor argument.
 */
using System;
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels.Properties.Helpers;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class LevelLinesItem : GALVENO.UI.ViewModels.Properties.PropertyItems.PropertyItem<IEnumerable<ExtendedLevelLineModel>>
	{
		public LevelLinesItem(ILocalizationRegistry localizationRegistry, Func<IEnumerable<ExtendedLevelLineModel>> getter, Action<IEnumerable<ExtendedLevelLineModel>> setter, string name)
			: base(localizationRegistry, getter, setter, name, null)
		{ }
	}
}
