/*
 * Builds a selection item for alert conditions whose choices are limited to the condition array
 * passed to the constructor. AllItems maps each AlertCondition to a localization key. GetItems
 * takes each allowed condition in array order, finds its key, and turns it into display text
 * through the current localization provider. The list is rebuilt on every read of Items, so labels
 * follow the provider in use at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Alerts;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class AlertConditionPropertyItem : SelectionPropertyItemBase<AlertCondition?>
	{
		private readonly AlertCondition[] _conditions;

		private const string CrossesLevelKey = "PropertyItemAlertCondition_CrossesLevel";
		private const string CrossesOverLevelKey = "PropertyItemAlertCondition_CrossesOverLevel";
        private const string CrossesUnderLevelKey = "PropertyItemAlertCondition_CrossesUnderLevel";
        private const string GreaterOrEqualToLevelKey = "PropertyItemAlertCondition_GreaterOrEqualToLevel";
        private const string GreaterThenLevelKey = "PropertyItemAlertCondition_GreaterThenLevel";
        private const string LessOrEqualToLevelKey = "PropertyItemAlertCondition_LessOrEqualToLevel";
        private const string LessThanLevelKey = "PropertyItemAlertCondition_LessThanLevel";

		/// <summary>
		/// This is a static lookup from condition to localization key, enumerated again for each
		/// lookup. The Name of each entry holds the key, not display text.
		/// </summary>
		private static IEnumerable<ItemModel<AlertCondition>> AllItems
		{
			get
			{
				yield return new ItemModel<AlertCondition>(CrossesLevelKey, AlertCondition.CrossesLevel);
				yield return new ItemModel<AlertCondition>(CrossesOverLevelKey, AlertCondition.CrossesOverLevel);
                yield return new ItemModel<AlertCondition>(CrossesUnderLevelKey, AlertCondition.CrossesUnderLevel);
                yield return new ItemModel<AlertCondition>(GreaterOrEqualToLevelKey, AlertCondition.GreaterOrEqualToLevel);
                yield return new ItemModel<AlertCondition>(GreaterThenLevelKey, AlertCondition.GreaterThenLevel);
                yield return new ItemModel<AlertCondition>(LessOrEqualToLevelKey, AlertCondition.LessOrEqualToLevel);
                yield return new ItemModel<AlertCondition>(LessThanLevelKey, AlertCondition.LessThanLevel);
			}
		}

		public override IEnumerable<ItemModel<AlertCondition?>> Items
		{
			get { return GetItems(); }
		}

		public AlertConditionPropertyItem(ILocalizationRegistry localizationRegistry, Func<AlertCondition?> getter, Action<AlertCondition?> setter, AlertCondition[] conditions, string name)
            : base(localizationRegistry, getter, setter, name)
		{
			// The array is kept as given. Its order sets the list order, and duplicates give
			// duplicate entries.
			_conditions = conditions;
		}

        private IEnumerable<ItemModel<AlertCondition?>> GetItems()
		{
			// First throws InvalidOperationException for a condition with no entry in AllItems.
			// Example: for [LessThanLevel, CrossesLevel], the list shows the LessThanLevel text
			// first, then the CrossesLevel text.
			return _conditions.Select(c =>
				new ItemModel<AlertCondition?>(LocalizationRegistry.CurrentProvider.GetString(AllItems.First(i => i.Value == c).Name), c));
		}
	}
}
