namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using IxneDor.Helpers;

    /// <summary>
    /// Dictionary that <see cref="XmlSerializer"/> can write and read, as saved workspaces, templates
    /// and caches hold them. Each entry is written as
    /// <c>&lt;item&gt;&lt;key&gt;...&lt;/key&gt;&lt;value&gt;...&lt;/value&gt;&lt;/item&gt;</c>.
    /// </summary>
    /// <typeparam name="TKey">Type of the keys.</typeparam>
    /// <typeparam name="TValue">Type of the values.</typeparam>
    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string ItemElement = "item";
        private const string KeyElement = "key";
        private const string ValueElement = "value";

        /// <summary>
        /// Creates an empty dictionary.
        /// </summary>
        public SerializableDictionary()
        {
        }

        /// <summary>
        /// Creates a dictionary holding the entries of another one.
        /// </summary>
        public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Restores a binary-serialized dictionary.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the entries written by <see cref="WriteXml"/>, replacing the current ones.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Clear();
            var keySerializer = XmlSerialaizerHelper.GetSerializer(typeof(TKey));
            var valueSerializer = XmlSerialaizerHelper.GetSerializer(typeof(TValue));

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
                reader.ReadStartElement(KeyElement);
                reader.MoveToContent();
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.MoveToContent();
                reader.ReadEndElement();

                reader.MoveToContent();
                reader.ReadStartElement(ValueElement);
                reader.MoveToContent();
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.MoveToContent();
                reader.ReadEndElement();

                this[key] = value;
                reader.MoveToContent();
                reader.ReadEndElement();
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes every entry as an item element holding its key and value.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = XmlSerialaizerHelper.GetSerializer(typeof(TKey));
            var valueSerializer = XmlSerialaizerHelper.GetSerializer(typeof(TValue));

            foreach (var pair in this)
            {
                writer.WriteStartElement(ItemElement);

                writer.WriteStartElement(KeyElement);
                keySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();

                writer.WriteStartElement(ValueElement);
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
