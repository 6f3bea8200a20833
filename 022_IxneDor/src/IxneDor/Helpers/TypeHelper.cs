namespace IxneDor.Helpers
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Reflection helpers: types by name (with redirects for renamed types), attributes, and
    /// properties marked with an attribute.
    /// </summary>
    public static class TypeHelper
    {
        private static readonly ConcurrentDictionary<string, Type> Redirects = new ConcurrentDictionary<string, Type>(StringComparer.Ordinal);

        /// <summary>
        /// Makes an old assembly-qualified type name resolve to the given type, so saved data that
        /// carries the old name still loads.
        /// </summary>
        public static void Register(string typeName, Type type)
        {
            Redirects[NormalizeName(typeName)] = type;
        }

        /// <summary>
        /// The type with the given (assembly-qualified or full) name, or null when none is found.
        /// Registered redirects are tried first, then the loaded assemblies.
        /// </summary>
        public static Type GetType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;

            Type type;
            if (Redirects.TryGetValue(NormalizeName(typeName), out type))
                return type;

            type = Type.GetType(typeName, false);
            if (type != null)
                return type;

            var fullName = typeName.Split(',')[0].Trim();
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(e => e.GetType(fullName, false))
                .FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// The "full name, assembly name" of the type, as module catalogs and saved states name it.
        /// </summary>
        public static string GetTypeReference(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// The assembly part of an assembly-qualified type name, or null when it has none.
        /// </summary>
        public static string GetAssemblyName(string typeName)
        {
            var comma = typeName?.IndexOf(',') ?? -1;
            if (comma < 0)
                return null;

            return typeName.Substring(comma + 1).Split(',')[0].Trim();
        }

        /// <summary>
        /// The type name without namespace and assembly, e.g. "A.B.Macd, Algo" gives "Macd".
        /// </summary>
        public static string GetTypeShortName(string typeName)
        {
            if (typeName == null)
                return null;

            var fullName = typeName.Split(',')[0].Trim();
            return fullName.Substring(fullName.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// The first attribute of the given type on the member, or null.
        /// </summary>
        public static Attribute GetAttribute(this MemberInfo member, Type attributeType, bool inherit = false)
        {
            return member == null ? null : Attribute.GetCustomAttribute(member, attributeType, inherit);
        }

        /// <summary>
        /// The first attribute of type <typeparamref name="T"/> on the member, assembly or other
        /// attribute holder, or null.
        /// </summary>
        public static T GetAttribute<T>(this ICustomAttributeProvider provider, bool inherit = false) where T : class
        {
            return provider?.GetCustomAttributes(typeof(T), inherit).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// All attributes of type <typeparamref name="T"/> on the member or other attribute holder.
        /// </summary>
        public static T[] GetAttributes<T>(this ICustomAttributeProvider provider, bool inherit = false) where T : Attribute
        {
            return provider == null ? new T[0] : provider.GetCustomAttributes(typeof(T), inherit).OfType<T>().ToArray();
        }

        /// <summary>
        /// True when the member or other attribute holder carries a <typeparamref name="T"/>.
        /// </summary>
        public static bool HasAttribute<T>(this ICustomAttributeProvider provider, bool inherit = false) where T : Attribute
        {
            return provider != null && provider.IsDefined(typeof(T), inherit);
        }

        /// <summary>
        /// The concrete classes of the assembly that derive from <paramref name="baseType"/> and
        /// carry an attribute of <paramref name="attributeType"/>.
        /// </summary>
        public static IEnumerable<Type> GetTypes(this Assembly assembly, Type baseType, Type attributeType)
        {
            return GetTypes(assembly.GetTypes(), baseType, attributeType);
        }

        /// <summary>
        /// The built-in classes: those of the assembly that defines <paramref name="baseType"/> that
        /// derive from it and carry an attribute of <paramref name="attributeType"/>.
        /// </summary>
        public static IEnumerable<Type> GetTypes(Type baseType, Type attributeType)
        {
            return GetTypes(baseType.Assembly, baseType, attributeType);
        }

        /// <summary>
        /// The concrete classes of the assembly that derive from <paramref name="baseType"/> and
        /// carry a <typeparamref name="TAttribute"/>.
        /// </summary>
        public static IEnumerable<Type> GetTypes<TAttribute>(Assembly assembly, Type baseType) where TAttribute : Attribute
        {
            return GetTypes(assembly, baseType, typeof(TAttribute));
        }

        /// <summary>
        /// The concrete classes among the types that derive from <typeparamref name="TBase"/> and
        /// carry a <typeparamref name="TAttribute"/>.
        /// </summary>
        public static IEnumerable<Type> GetTypes<TAttribute, TBase>(this IEnumerable<Type> types) where TAttribute : Attribute
        {
            return GetTypes(types, typeof(TBase), typeof(TAttribute));
        }

        /// <summary>
        /// A public or non-public property of the type, or null.
        /// </summary>
        public static PropertyInfo GetProperty(Type type, string name)
        {
            return type.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// One object for each property of the type that carries a <typeparamref name="TAttribute"/>,
        /// made by <paramref name="create"/> from the property.
        /// </summary>
        public static TItem[] GetPropertyObject<TAttribute, TItem>(
            this Type type,
            Func<PropertyInfo, TItem> create,
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public) where TAttribute : Attribute
        {
            return type.GetProperties(bindingFlags)
                .Where(e => Attribute.IsDefined(e, typeof(TAttribute), true))
                .Select(create)
                .ToArray();
        }

        /// <summary>
        /// The text of a resource embedded in the assembly of <paramref name="type"/>, or null when
        /// there is no such resource.
        /// </summary>
        public static string GetEmbeddedStringContent(Type type, string resourceName)
        {
            using (var stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;

                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        private static IEnumerable<Type> GetTypes(IEnumerable<Type> types, Type baseType, Type attributeType)
        {
            return types.Where(e => e.IsClass
                                    && !e.IsAbstract
                                    && baseType.IsAssignableFrom(e)
                                    && Attribute.IsDefined(e, attributeType, false));
        }

        private static string NormalizeName(string typeName)
        {
            return string.Join(",", typeName.Split(',').Take(2).Select(e => e.Trim()));
        }
    }
}
