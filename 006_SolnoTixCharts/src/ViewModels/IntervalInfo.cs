/*
 * Describes one chart interval for display and XML serialization. The constructor splits a
 * PeriodType into an interval type and a span, and FullName builds a localized name from them on
 * every read. When localization changes, the class raises a property-changed notification for
 * FullName so bound views re-read it.
 */
using System;
using System.Xml.Serialization;
using IxneDor;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.ViewModels
{
    public sealed class IntervalInfo : ObjectBase, ILocalizationDepended
    {
        private ILocalizationRegistry _localizationRegistry;

        public IntervalType Interval { get; set; }

        public int Span { get; set; }

        private ILocalizationRegistry LocalizationRegistry
        {
            // Resolved through ServiceLocator.Get with the backing field by reference, which
            // covers instances created by the parameterless constructor, where the field is unset.
            get { return ServiceLocator.Get(ref _localizationRegistry); }
        }

        /// <summary>
        /// Excluded from XML because it is derived from Interval and Span and depends on the
        /// current language.
        /// </summary>
        [XmlIgnore]
        public string FullName { get { return LocalizationRegistry.GetIntervalName(Interval, Span); }}
        
        public string ShortName { get; set; }

        public PeriodType Period { get; set; }

        public IntervalInfo(ILocalizationRegistry localizationRegistry, PeriodType period, string shortName)
        {
            _localizationRegistry = localizationRegistry;

            IntervalType interval = default(IntervalType);
            int span = 0;

            // For example a period splits into its interval kind plus a span count; both are
            // stored beside Period itself.
            period.GetIntervalInfo(out interval, out span);

            Interval = interval;
            Span = span;
            ShortName = shortName;
            Period = period;
        }

        /// <summary>
        /// Leaves every property at its default and the registry unset.
        /// </summary>
        public IntervalInfo()
        { }

        public override string ToString()
        {
            return Period.ToString();
        }
        
        /// <summary>
        /// Implemented explicitly, so it is only reachable through the ILocalizationDepended
        /// interface.
        /// </summary>
        void ILocalizationDepended.OnLocalizationChangedEvent(EventArgs obj)
        {
            OnPropertyChanged("FullName");
        }
    }
}
