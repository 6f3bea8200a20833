/*
 * A header-style item with a localized title and a description looked up by key on every read of
 * Description. Update and Set are empty, so the item neither reads nor writes a bound value.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class GroupTitleWithDescriptionPropertyItem : ItemBase
    {
        private readonly string _descriptionKey;

        public string Description
        {
            get { return GetString(_descriptionKey, false); }
        }

        public GroupTitleWithDescriptionPropertyItem
            (ILocalizationRegistry localizationRegistry, string nameKey, string descriptionKey)
                : base(localizationRegistry, nameKey)
        {
            _descriptionKey = descriptionKey;
        }

        public override void Update()
        {
        }

        public override void Set()
        {
        }
    }
}
