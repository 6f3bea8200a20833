/*
 * Wraps one ChartType as a list entry with a localized display name and an image key built from
 * the enum value's name. The name is read again whenever the localization changes.
 */
using IxneDor;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using SolnoTix.Charts.Enums;
using System;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class ChartTypeInfo : LocalizableObject, ILocalizationDepended
    {
        #region Constants

        private static readonly string NamePropertyName = PropertyName.For<ChartTypeInfo>(p => p.Name);

        #endregion

        #region Fields

        private string _name;
        
        #endregion

        #region Properties

        public ChartType Type { get; set; }

        public string ImageUrl { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }

            // Private setter: only SetName changes Name, both at construction and on a language
            // change.
            private set
            {
                Set(ref _name, value, NamePropertyName);
            }
        }

        #endregion

        #region Ctor

        public ChartTypeInfo(
            ChartType type, 
            ILocalizationRegistry registry)
            : base(registry)
        {
            Type = type;
            // For an enum value named X this yields "IconChartTypeX".
            ImageUrl = String.Format("IconChartType{0}", type);

            SetName();
        }

        #endregion

        /// <summary>
        /// Returns the raw enum name, not the localized Name.
        /// </summary>
        public override string ToString()
        {
            return Type.ToString();
        }

        #region ILocalizationDepended implementation

        void ILocalizationDepended.OnLocalizationChangedEvent(EventArgs obj)
        {
            SetName();
        }
        
        #endregion

        private void SetName()
        {
            Name = GetString(Type);
        }
    }
}
