/*
 * A string property item with no behaviour of its own. PropertyItem's Set and Update call the
 * supplied getter and setter to load and store the text.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;

    using GALVENO.Services.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using IxneDor.Interfaces.Localization;

    /// <summary>
    /// Represents view model type for single line string property
    /// </summary>
    public class SingleLineTextPropertyItem : PropertyItem<string>
    {
        public SingleLineTextPropertyItem(ILocalizationRegistry localizationRegistry, Func<string> getter, Action<string> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
