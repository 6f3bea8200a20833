/*
 * Nullable boolean item that labels its true and false choices with the localized Show and Hide
 * strings. It does this by overriding the two label keys of BooleanPropertyItem.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;    
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class ShowHidePropertyItem : BooleanPropertyItem
    {
        public ShowHidePropertyItem(ILocalizationRegistry localizationRegistry, System.Func<bool?> getter, System.Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {         
        }

        protected override string TrueItemKey
        {
            get { return "ChartPropertiesConstants_Common_Show"; }
        }

        protected override string FalseItemKey
        {
            get { return "ChartPropertiesConstants_Common_Hide"; }
        }
    }
}
