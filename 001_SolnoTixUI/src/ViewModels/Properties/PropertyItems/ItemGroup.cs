/*
 * Groups ItemBase property items under a name key, passing the registry and key straight to
 * GroupBase with no logic of its own.
 */
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class ItemGroup : GroupBase<ItemBase>
    {
        public ItemGroup(ILocalizationRegistry localizationRegistry, string nameKey)
            : base(localizationRegistry, nameKey)
        {

        }
    }
}
