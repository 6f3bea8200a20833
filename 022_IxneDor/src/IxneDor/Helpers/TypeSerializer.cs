namespace IxneDor.Helpers
{
    using System.IO;

    /// <summary>
    /// Reads and writes objects of one type as XML text or files, through the serializers of
    /// <see cref="XmlSerialaizerHelper"/>.
    /// </summary>
    public static class TypeSerializer<T>
    {
        /// <summary>
        /// The object read from the XML text.
        /// </summary>
        public static T FromXmlString(string xml)
        {
            return xml.ToObject<T>();
        }

        /// <summary>
        /// The object read from the XML file.
        /// </summary>
        public static T FromXmlFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return XmlSerialaizerHelper.ToObject<T>(stream);
            }
        }

        /// <summary>
        /// Writes the object to the XML file, replacing the file.
        /// </summary>
        public static void ToXmlFile(string fileName, T value)
        {
            File.WriteAllText(fileName, value.ToXml());
        }
    }
}
