/*
 * Property item for a non-nullable bool. It passes the registry, getter, setter and name straight
 * to the generic base and adds nothing.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class BoolPropertyItem : PropertyItem<bool>
    {
        public BoolPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<bool> getter, System.Action<bool> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {         
        }
    }
}
