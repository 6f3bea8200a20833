/*
 * A display-only item whose name is either localized from a key or given directly. Its settable
 * Tooltip is left null by both constructors.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class LabelPropertyItem : ItemBase
	{
		public string Tooltip { get; set; }

		public LabelPropertyItem(ILocalizationRegistry localizationRegistry, string nameKey)
			: base(localizationRegistry, nameKey)
		{ }

        public LabelPropertyItem(string name) : base(name)
        {
        }
    }
}
