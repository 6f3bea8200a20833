namespace IxneDor.Collections
{
    using System;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using IxneDor.Helpers;

    /// <summary>
    /// Hashtable that <see cref="XmlSerializer"/> can write and read, as the saved session state holds
    /// it. Keys and values may be of any XML-serializable type; each is written with its type name.
    /// </summary>
    [Serializable]
    [XmlRoot("hashtable")]
    public class SerializableHashtable : Hashtable, IXmlSerializable
    {
        private const string ItemElement = "item";
        private const string KeyElement = "key";
        private const string ValueElement = "value";
        private const string TypeAttribute = "type";

        /// <summary>
        /// Creates an empty table.
        /// </summary>
        public SerializableHashtable()
        {
        }

        /// <summary>
        /// Restores a binary-serialized table.
        /// </summary>
        protected SerializableHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the entries written by <see cref="WriteXml"/>, replacing the current ones. Entries
        /// whose key or value type can no longer be found are skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Clear();
            var isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
                return;

            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != ItemElement)
                {
                    reader.Skip();
                    reader.MoveToContent();
                    continue;
                }

                reader.ReadStartElement(ItemElement);
                reader.MoveToContent();
                bool keyFound;
                var key = ReadPart(reader, KeyElement, out keyFound);
                bool valueFound;
                var value = ReadPart(reader, ValueElement, out valueFound);
                if (keyFound && valueFound && key != null)
                    this[key] = value;

                reader.MoveToContent();
                reader.ReadEndElement();
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes every entry as an item element holding its key and value with their type names.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (DictionaryEntry entry in this)
            {
                writer.WriteStartElement(ItemElement);
                WritePart(writer, KeyElement, entry.Key);
                WritePart(writer, ValueElement, entry.Value);
                writer.WriteEndElement();
            }
        }

        private static void WritePart(XmlWriter writer, string element, object value)
        {
            writer.WriteStartElement(element);
            if (value != null)
            {
                var type = value.GetType();
                writer.WriteAttributeString(TypeAttribute, TypeHelper.GetTypeReference(type));
                XmlSerialaizerHelper.GetSerializer(type).Serialize(writer, value);
            }

            writer.WriteEndElement();
        }

        private static object ReadPart(XmlReader reader, string element, out bool found)
        {
            var type = TypeHelper.GetType(reader.GetAttribute(TypeAttribute));
            found = type != null || reader.GetAttribute(TypeAttribute) == null;
            if (reader.IsEmptyElement)
            {
                reader.Read();
                reader.MoveToContent();
                return null;
            }

            reader.ReadStartElement(element);
            reader.MoveToContent();
            object value = null;
            if (type != null)
                value = XmlSerialaizerHelper.GetSerializer(type).Deserialize(reader);
            else
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.Skip();
                    reader.MoveToContent();
                }

            reader.MoveToContent();
            reader.ReadEndElement();
            reader.MoveToContent();
            return value;
        }
    }
}
