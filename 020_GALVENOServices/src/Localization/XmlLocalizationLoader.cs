namespace GALVENO.Services.Localization
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads the texts from an XML resource embedded in an assembly: an array of localization
    /// objects, one per language, whose Id property names the language and whose other string
    /// properties are the texts, keyed by property name.
    /// </summary>
    public class XmlLocalizationLoader : ILocalizationLoader
    {
        private const string IdPropertyName = "Id";

        private readonly Assembly _assembly;
        private readonly string _resourceSuffix;
        private readonly Type _localizationObjectType;

        /// <param name="assembly">The assembly holding the resource.</param>
        /// <param name="resourceSuffix">The end of the resource name, for example ".Localization.Localization.xml".</param>
        /// <param name="localizationObjectType">The type of one language's object.</param>
        public XmlLocalizationLoader(Assembly assembly, string resourceSuffix, Type localizationObjectType)
        {
            this._assembly = assembly;
            this._resourceSuffix = resourceSuffix;
            this._localizationObjectType = localizationObjectType;
        }

        /// <summary>
        /// Of the resources ending with the suffix, reads the one whose name before the suffix is the
        /// localization object type's namespace or one enclosing it, as several parts' files share an
        /// assembly. Empty when the assembly has no such resource.
        /// </summary>
        public IDictionary<string, IDictionary<string, string>> Load()
        {
            var result = new Dictionary<string, IDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            var typeNamespace = this._localizationObjectType.Namespace + ".";
            var resourceName = this._assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith(this._resourceSuffix, StringComparison.OrdinalIgnoreCase)
                    && typeNamespace.StartsWith(n.Substring(0, n.Length - this._resourceSuffix.Length) + ".", StringComparison.Ordinal));
            if (resourceName == null)
            {
                return result;
            }

            var properties = this._localizationObjectType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType == typeof(string) && p.CanRead)
                .ToArray();
            var idProperty = properties.FirstOrDefault(p => p.Name == IdPropertyName);
            var serializer = new XmlSerializer(this._localizationObjectType.MakeArrayType());
            using (Stream stream = this._assembly.GetManifestResourceStream(resourceName))
            {
                var objects = (Array)serializer.Deserialize(stream);
                foreach (var obj in objects)
                {
                    var id = idProperty?.GetValue(obj) as string ?? string.Empty;
                    result[id] = properties.Where(p => p != idProperty)
                        .Select(p => new { p.Name, Text = p.GetValue(obj) as string })
                        .Where(e => e.Text != null)
                        .ToDictionary(e => e.Name, e => e.Text);
                }
            }

            return result;
        }
    }
}
