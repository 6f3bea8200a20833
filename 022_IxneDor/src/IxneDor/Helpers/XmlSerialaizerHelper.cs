namespace IxneDor.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XML serialization of saved objects (workspaces, templates, settings). Serializers are made
    /// once per type and know every type given to <see cref="Init"/>, so properties typed as a base
    /// class or object can hold any of them.
    /// </summary>
    public static class XmlSerialaizerHelper
    {
        private static readonly object Sync = new object();
        private static readonly List<Type> KnownTypes = new List<Type>();
        private static readonly Dictionary<Type, XmlSerializer> Serializers = new Dictionary<Type, XmlSerializer>();
        private static readonly Dictionary<Type, XmlSerializer> AddedSerializers = new Dictionary<Type, XmlSerializer>();

        /// <summary>
        /// Adds types that saved objects may hold. Serializers made before are dropped so the next
        /// use knows the new types; serializers given to <see cref="AddSerializer"/> are kept.
        /// </summary>
        public static void Init(params Type[] types)
        {
            lock (Sync)
            {
                foreach (var type in types.Where(e => e != null && !KnownTypes.Contains(e)))
                    KnownTypes.Add(type);

                Serializers.Clear();
            }
        }

        /// <summary>
        /// Uses the given serializer for the type from now on.
        /// </summary>
        public static void AddSerializer(Type type, XmlSerializer serializer)
        {
            lock (Sync)
                AddedSerializers[type] = serializer;
        }

        /// <summary>
        /// The serializer for the type.
        /// </summary>
        public static XmlSerializer GetSerializer(Type type)
        {
            lock (Sync)
            {
                XmlSerializer serializer;
                if (AddedSerializers.TryGetValue(type, out serializer))
                    return serializer;

                if (!Serializers.TryGetValue(type, out serializer))
                {
                    serializer = new XmlSerializer(type, KnownTypes.Where(e => e != type).ToArray());
                    Serializers[type] = serializer;
                }

                return serializer;
            }
        }

        /// <summary>
        /// The object as XML text; null gives null.
        /// </summary>
        public static string ToXml(this object value)
        {
            if (value == null)
                return null;

            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true }))
                GetSerializer(value.GetType()).Serialize(writer, value);

            return builder.ToString();
        }

        /// <summary>
        /// The object read from XML text; null or empty text gives the default.
        /// </summary>
        public static T ToObject<T>(this string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return default(T);

            using (var reader = new StringReader(xml))
                return (T)GetSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// The object read from an XML stream.
        /// </summary>
        public static T ToObject<T>(Stream stream)
        {
            return (T)GetSerializer(typeof(T)).Deserialize(stream);
        }

        /// <summary>
        /// A deep copy made by writing the object to XML and reading it back.
        /// </summary>
        public static T CloneByXml<T>(this T value)
        {
            if (value == null)
                return default(T);

            var type = value.GetType();
            using (var stream = new MemoryStream())
            {
                GetSerializer(type).Serialize(stream, value);
                stream.Position = 0;
                return (T)GetSerializer(type).Deserialize(stream);
            }
        }
    }
}
