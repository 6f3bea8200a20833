using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SolnoTix.Charts.Helpers;
using SolnoTix.Controls.Helpers;
using GALVENO.UI.Helpers.Serialization;
using GALVENO.UI.Helpers;

namespace SolnoTix.UI.ViewModels.Properties
{
    /// <summary>
    /// Stores a WPF color as text in XML, going through System.Drawing colors to format and parse
    /// it.
    /// </summary>
    public class ColorModel : IXmlSerializable
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public System.Windows.Media.Color Color { get; set; }

        /// <summary>
        /// Gets the brush.
        /// </summary>
        /// <value>
        /// The brush.
        /// </value>
        public System.Windows.Media.Brush Brush
        {
            get { return Color.ToBrush(); }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ColorModel" /> class.
        /// </summary>
        /// <param name="color">The color.</param>
        public ColorModel(System.Windows.Media.Color color)
        {
            Color = color;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorModel" /> class.
        /// </summary>
        /// <param name="color">The color.</param>
        public ColorModel(System.Drawing.Color color)
        {
            Color = color.ToMediaColor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorModel"/> class.
        /// </summary>
        public ColorModel()
        {
        }

        /// <summary>
        /// This method is reserved and returns null.
        /// </summary>
        /// <returns>The <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the encoded color.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // ReadString reads the element's text, and the Read that follows moves past the end
            // tag as the serializer expects.
            Color = SerializationHelper.ToColor(reader.ReadString()).ToMediaColor();
            reader.Read();
        }

        /// <summary>
        /// Writes the encoded color.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // Writes the same "#RRGGBB" or "#AARRGGBB" text that ReadXml parses.
            writer.WriteString(Color.ToDrawingColor().ToSerializableString());
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Color.ToDrawingColor().ToSerializableString();
        }

    }
}
