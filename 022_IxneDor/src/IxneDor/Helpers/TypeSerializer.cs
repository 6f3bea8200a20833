using System.IO;
using System.Xml.Serialization;

namespace IxneDor.Helpers
{
    /// <summary>
    /// Reads and writes objects of one type as XML with the XmlSerializer.
    /// </summary>
    /// <typeparam name="T">The type of the objects.</typeparam>
    public static class TypeSerializer<T>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Reads the object from the XML file; throws if the file is missing or not valid.
        /// </summary>
        public static T FromXmlFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (T)Serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Reads the object from an XML string.
        /// </summary>
        public static T FromXmlString(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)Serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes the object to the XML file, replacing the file if it exists.
        /// </summary>
        public static void ToXmlFile(string fileName, T value)
        {
            using (var stream = File.Create(fileName))
            {
                Serializer.Serialize(stream, value);
            }
        }
    }
}
