/*
 * List item for System.Drawing.StringAlignment. Its choices are the current provider's translation
 * of that enum for the "PropertyItem" key, taken once when the item is built.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;

    public class StringAlignmentPropertyItem : ListPropertyItem<System.Drawing.StringAlignment>
    {
        public StringAlignmentPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<System.Drawing.StringAlignment> getter, System.Action<System.Drawing.StringAlignment> setter, string name)
            : base(localizationRegistry, getter, setter, name, 
                localizationRegistry.CurrentProvider.GetTranslation<System.Drawing.StringAlignment>("PropertyItem"))
        {
        }
    }
}
