/*
 * Base view model for an item shown by name, where the name is either a plain string or a
 * localization key looked up on each read.
 */
using IxneDor.Interfaces.Localization;
using System;

namespace GALVENO.UI.ViewModels
{
    public class TextItemModel : ViewModelBase
    {
        private string _name;

        public string Name
        {
            get
            {
                // A non-blank NameKey takes precedence over any stored name; the setter still
                // stores _name, which is returned again once NameKey is blank.
                if (!string.IsNullOrWhiteSpace(NameKey))
                    return GetString(NameKey);
                return _name;
            }
            set { Set(ref _name, value); }
        }

        public string NameKey { get; set; }


        //--------------------------------------------------------------------------------------------------
        public TextItemModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, null)
        //--------------------------------------------------------------------------------------------------
        {
        }

        public TextItemModel()
        {
            
        }

        //--------------------------------------------------------------------------------------------------
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        //--------------------------------------------------------------------------------------------------
        {
            base.OnLocalizationChangedEvent(obj);
            // Only key-based names change with the language, so plain names raise nothing here.
            if (!string.IsNullOrWhiteSpace(NameKey))
            {
                OnPropertyChanged(() => Name);
            }
        }

        public override string ToString()
        {
            // Returns Name, which is null when neither a key nor a name is set.
            return Name;
        }
    }
}
