/*
 * Property item for a non-nullable DateTime. It passes the registry, getter, setter and name to
 * the generic base and defines no behavior of its own.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class DateTimePropertyItem : PropertyItem<System.DateTime>
    {
        public DateTimePropertyItem(ILocalizationRegistry localizationRegistry, System.Func<System.DateTime> getter, System.Action<System.DateTime> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {         
        }
    }
}
