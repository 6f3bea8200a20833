/*
 * Reads an algorithm type's AlgorithmAttribute and exposes its name, format, description, overlay
 * and indicator flags, and ids. Name, Format and Description are localized on every read. For
 * types from the same assembly as Algorithm, the keys "<TypeName>_Title", "<TypeName>_Format" and
 * "<TypeName>_Description" are looked up in the current provider, falling back to the attribute
 * text. Types from other assemblies always show the attribute text. The localization registry is
 * either passed in or resolved from the service locator, and it stays null when none can be found.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using IxneDor.Helpers;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Charts.Services.Localization;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class AlgorithmInfo
    {
        private readonly string _nameKey;
        private readonly string _name;
        private readonly string _formatKey;
        private readonly string _format;
        private readonly string _descriptionKey;
        private readonly string _description;
        private readonly static Assembly SystemAssembly;
        public Guid PackageId { get; private set; }

        public bool IsIndicator { get; private set; }

        public Guid TypeId { get; private set; }

        public string Name { get { return Localize(_nameKey, _name); } }

        public string Format { get { return Localize(_formatKey, _format); } }

        public string Description { get { return Localize(_descriptionKey, _description); } }

        public bool IsOverlay { get; private set; }

        private IChartLocalizationRegistry _localization; 

        static AlgorithmInfo()
        {
            // Assembly holding Algorithm; only types from it get localization keys.
            SystemAssembly = typeof(Algorithm).Assembly;
            InitLocaization();
        }

        public AlgorithmInfo(Type type, IChartLocalizationRegistry localizationRegistry = null)
        {
            if (type == null) throw new ArgumentNullException("type");

            var atr = type.GetAttribute<AlgorithmAttribute>(false);

            // Only types carrying an AlgorithmAttribute can be described; others are rejected.
            if(atr == null)
                throw new ArgumentException("Type without AlgorithmAttribute ", "type");


            _localization = localizationRegistry ?? InitLocaization();

            // True for an IndicatorAttribute or any subclass of it, since this is an "is" test.
            IsIndicator = atr is IndicatorAttribute;

            IsOverlay = atr.IsOverlay;

            TypeId = atr.SystemId;

            _description = atr.Description;

            _format = atr.Format;

            _name = atr.Name;

            // For types from other assemblies the keys stay null, and Localize then returns the
            // attribute text unchanged.
            if (type.Assembly == SystemAssembly)
            {
                _nameKey = type.Name + "_Title";
                _formatKey = type.Name + "_Format";
                _descriptionKey = type.Name + "_Description";
            }

            var atrId = type.Assembly.GetAttribute<GuidAttribute>(false);

            // Uses the assembly's GuidAttribute when present; otherwise every construction draws a
            // new random Guid, so two infos for the same type get different PackageIds.
            PackageId = atrId == null ? Guid.NewGuid() : new Guid(atrId.Value);
        }

        private string Localize(string key, string defValue)
        {
            if (key == null || _localization == null) return defValue;

            // A key missing from the provider, returned as null, also falls back to the attribute
            // text.
            return _localization.CurrentProvider.GetString(key, true) ?? defValue;
        }

        /// <summary>
        /// Returns null when no service locator is set or when the lookup throws, because any
        /// exception is swallowed.
        /// </summary>
        private static IChartLocalizationRegistry InitLocaization()
        {
            try
            {
                return Microsoft.Practices.ServiceLocation.ServiceLocator.Current != null ? Microsoft.Practices.ServiceLocation.ServiceLocator.Current.TryResolve<IChartLocalizationRegistry>() : null;
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
