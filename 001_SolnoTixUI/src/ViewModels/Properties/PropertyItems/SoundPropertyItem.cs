/*
 * String property item for a sound. Example returns the chosen value, or NullValue when none is
 * set, and writing Example writes Value.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class SoundPropertyItem : PropertyItem<string>
    {
        public string Example
        {
            get { return Value ?? NullValue; }
            set { Value = value; }
        }

        public SoundPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<string> getter, System.Action<string> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
