/*
 * Plain string property item. It passes the registry, getter, setter and name to the generic base
 * and adds nothing further.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class TextPropertyItem : PropertyItem<string>
    {
        public TextPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<string> getter, System.Action<string> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
