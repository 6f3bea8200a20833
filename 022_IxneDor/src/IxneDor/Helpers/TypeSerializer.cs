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
        /// </summary>
        public static T FromXmlFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return XmlSerialaizerHelper.ToObject<T>(stream);
            }
        }

        /// <summary>
        /// Reads the object from XML text.
        /// </summary>
        public static T FromXmlString(string xml)
        {
            return xml.ToObject<T>();
        }

        /// <summary>
        /// Writes the object to an XML file, replacing the file.
        /// </summary>
        public static void ToXmlFile(string fileName, T value)
        {
            using (var stream = File.Create(fileName))
            {
                XmlSerialaizerHelper.GetSerializer(typeof(T)).Serialize(stream, value);
            }
        }
    }
}
