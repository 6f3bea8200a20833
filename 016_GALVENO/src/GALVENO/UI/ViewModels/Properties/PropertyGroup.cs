/*
 * Carries the group key, subgroup key and items for one AddItems batch.
 */
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace GALVENO.UI.ViewModels.Properties
{
	public class PropertyGroup
	{
		public string GroupKey { get; set; }

		public string SubGroupKey { get; set; }

		public ItemBase[] Properties { get; set; }
	}
}
