/*
 * Wraps one chart type value as a localizable menu entry. The constructor stores the type, builds
 * an icon key from it, and reads the display name from the localization registry. When
 * localization changes, the explicit interface handler reads the name again, so Name follows the
 * current language.
 */
using System;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;


namespace SolnoTix.Charts.ContextMenus
{
    public class ChartTypeInfo : LocalizableObject, ILocalizationDepended
    {
        public ChartTypeInfo(ChartType type, ILocalizationRegistry registry)
            : base(registry)
        {
            Type = type;
            // The enum's text is appended to a fixed prefix, so each chart type gets its own icon
            // key.
            ImageUrl = string.Format("IconChartType{0}", type);
            SetName();
        }

        public ChartType Type { get; set; }

        public string ImageUrl { get; set; }

	    private string _name;
	    public string Name
	    {
            get { return _name; }
            // The setter is private, so Name changes only through SetName.
            private set { Set(ref _name, value); }
        }
    
        public override string ToString()
        {
            return Type.ToString();
        }

        void ILocalizationDepended.OnLocalizationChangedEvent(EventArgs obj)
        {
            SetName();
        }

        private void SetName()
        {
            Name = GetString(Type);
        }
    }
}
