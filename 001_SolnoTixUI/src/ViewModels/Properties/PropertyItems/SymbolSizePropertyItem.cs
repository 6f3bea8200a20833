/*
 * List item for a nullable SymbolSize. Its choices are the provider's translation of the
 * SymbolSize enum for "PropertyItem", taken once from the current provider at construction.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;

    using SolnoTix.Algo.Enums;

    public class SymbolSizePropertyItem : ListPropertyItem<SymbolSize?>
    {
        public SymbolSizePropertyItem(ILocalizationRegistry localizationRegistry, System.Func<SymbolSize?> getter, System.Action<SymbolSize?> setter, string name)
            : base(localizationRegistry, getter, setter, name, 
                   localizationRegistry.CurrentProvider.GetTranslation<SymbolSize>("PropertyItem"))
        {
        }
    }
}
