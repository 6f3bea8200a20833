/*
 * Item that only carries a localized name key, for use as a group title. Update and Set are empty
 * because it is bound to no getter or setter.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class GroupTitlePropertyItem : ItemBase
    {
        public GroupTitlePropertyItem(ILocalizationRegistry localizationRegistry, string nameKey)
            : base(localizationRegistry, nameKey)
        {
        }

        public override void Update()
        {            
        }

        public override void Set()
        {
            
        }
    }
}
