namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    /// <summary>
    /// Font setting with an Example that previews the chosen font or, when none is chosen, the
    /// default.
    /// </summary>
    public class FontPropertyItem : PropertyItem<FontModel>
    {
        public FontModel Example
        {
            get { return Value ?? NullValue; }
        }

        public override FontModel Value {
            get { return base.Value; }
            set {
                // Base is set first, so by the time Example is raised it already reads the new
                // font.
                base.Value = value;
                OnPropertyChanged(nameof(Example));
            }
        }

        /// <summary>
        /// nullValue sets the default that Example shows while no font is chosen; an item without
        /// a name shows no caption.
        /// </summary>
        public FontPropertyItem(ILocalizationRegistry localizationRegistry, 
                                System.Func<FontModel> getter, 
                                System.Action<FontModel> setter, 
                                string name = null,
                                FontModel nullValue = null)
            : base(localizationRegistry, getter, setter, name, nullValue)
        {
        }
    }
}
