/*
 * Builds top-level tag filter menu items from market tags under a root item, with an optional
 * popular-market tag, and updates the localization of an existing tag item.
 */
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels
{
    public interface ITagFilterBuilder
    {
        TagFilterMenuItemViewModel CreateTopLevelTagItem(TagFilterMenuItemViewModel tagRoot, ApiPrimaryMarketTagDTO tag, int? popularMarketTag = null);
        void UpdateFilterLocalization(TagFilterMenuItemViewModel tag);
    }
}
