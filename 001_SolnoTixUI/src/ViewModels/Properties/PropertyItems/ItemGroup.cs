using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    /// <summary>
    /// Group of ItemBase entries, with nameKey passed straight to the base.
    /// </summary>
    public class ItemGroup : GroupBase<ItemBase>
    {
        public ItemGroup(ILocalizationRegistry localizationRegistry, string nameKey)
            : base(localizationRegistry, nameKey)
        {

        }
    }
}
