/*
 * Defines a property group whose children are ItemGroup items, handing the localization registry
 * and name key straight to GroupBase.
 */
using GALVENO.Services.Localization;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class ParentGroup : GroupBase<ItemGroup>
    {
        public ParentGroup(ILocalizationRegistry localizationRegistry, string nameKey) : base(localizationRegistry, nameKey)
        {
        }
    }
}
