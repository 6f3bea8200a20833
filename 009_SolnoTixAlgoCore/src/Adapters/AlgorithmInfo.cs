/*
 * Reads the AlgorithmAttribute of an algorithm type and exposes its name, format and description,
 * localized again on every read. Types from the assembly that defines Algorithm count as system
 * types and get resource keys built from the type name. Other types have no keys and always show
 * the attribute's own text. The registry comes from the constructor or, when that is null, from
 * the service locator.
 */
using IxneDor;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SolnoTix.Algo.Core.Adapters
{
    public class AlgorithmInfo
    {
        private readonly IChartLocalizationRegistry _localization;
        private readonly string _name;
        private readonly string _formatKey;
        private readonly string _format;
        private readonly string _descriptionKey;
        private readonly string _description;

        private static readonly Assembly SystemAssembly = typeof (Algorithm).Assembly;

        public Guid PackageId { get; private set; }

        public bool IsIndicator { get; private set; }

        public Guid TypeId { get; private set; }

        public string NameKey { get; }

        public string Name { get { return Localize(NameKey, _name); } }

        public string Format { get { return Localize(_formatKey, _format); } }

        public string Description { get { return Localize(_descriptionKey, _description); } }

        public bool IsOverlay { get; }

        public bool IsSystem { get; }

        static AlgorithmInfo()
        {
            InitLocaization();
        }

        public AlgorithmInfo(Type type, IChartLocalizationRegistry localizationRegistry = null)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            var attr = type.GetAttribute<AlgorithmAttribute>(false);

            // A type without AlgorithmAttribute is rejected here, so every field below is filled
            // from a non-null attribute.
            if (attr == null)
            {
                throw new ArgumentException("Type without AlgorithmAttribute ", nameof(type));
            }

            _localization = localizationRegistry ?? InitLocaization();

            IsIndicator = attr is IndicatorAttribute;

            IsOverlay = attr.IsOverlay;

            TypeId = attr.SystemId;

            _description = attr.Description;
            _format = attr.Format;
            _name = attr.Name;

            IsSystem = type.Assembly == SystemAssembly;

            // For a system type named Foo the keys are Foo_Title, Foo_Format and Foo_Description;
            // other types leave all three keys null.
            if (IsSystem)
            {
                NameKey = type.Name + "_Title";
                _formatKey = type.Name + "_Format";
                _descriptionKey = type.Name + "_Description";
            }

            var guidAttr = type.Assembly.GetAttribute<GuidAttribute>(false);

            // Without a GuidAttribute on the assembly, each instance gets a fresh random id, so
            // two infos for types from that assembly then have different package ids.
            PackageId = guidAttr == null
                ? Guid.NewGuid()
                : new Guid(guidAttr.Value);
        }

        /// <summary>
        /// Returns the default text when there is no key or no registry, and also when the current
        /// provider returns null for the key.
        /// </summary>
        private string Localize(string key, string defValue)
        {
            if (key == null || _localization == null)
            {
                return defValue;
            }

            return _localization.CurrentProvider.GetString(key, true) ?? defValue;
        }

        private static IChartLocalizationRegistry InitLocaization()
        {
            return ServiceLocator.GetInstance<IChartLocalizationRegistry>();
        }
    }
}
