<<<<<<< HEAD
namespace IxneDor.Helpers
{
    using System.IO;

    /// <summary>
    /// Saves objects of one type to XML files and reads them back, through the serializers of
    /// <see cref="XmlSerialaizerHelper"/> (so the known types given to it are honoured).
    /// </summary>
    /// <typeparam name="T">Type of the saved object.</typeparam>
    public static class TypeSerializer<T>
    {
        /// <summary>
        /// Reads the object from an XML file.
=======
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
>>>>>>> charts
        /// </summary>
        public static T FromXmlFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
<<<<<<< HEAD
                return XmlSerialaizerHelper.ToObject<T>(stream);
=======
                return (T)Serializer.Deserialize(stream);
>>>>>>> charts
            }
        }

        /// <summary>
<<<<<<< HEAD
        /// Reads the object from XML text.
        /// </summary>
        public static T FromXmlString(string xml)
        {
            return xml.ToObject<T>();
        }

        /// <summary>
        /// Writes the object to an XML file, replacing the file.
=======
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
>>>>>>> charts
        /// </summary>
        public static void ToXmlFile(string fileName, T value)
        {
            using (var stream = File.Create(fileName))
            {
<<<<<<< HEAD
                XmlSerialaizerHelper.GetSerializer(typeof(T)).Serialize(stream, value);
=======
                Serializer.Serialize(stream, value);
>>>>>>> charts
            }
        }
    }
}
