/*
 * Property item for a nullable System.Drawing DashStyle. It passes the registry, getter, setter
 * and name to the generic base and builds no list of choices itself.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Drawing.Drawing2D;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class LineTypePropertyItem : PropertyItem<DashStyle?>
    {
        public LineTypePropertyItem(ILocalizationRegistry localizationRegistry, System.Func<DashStyle?> getter, System.Action<DashStyle?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
