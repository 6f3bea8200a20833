using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using GALVENO.UI.Extensions;
using GALVENO.UI.Helpers;
using GALVENO.UI.Helpers.Serialization;
using GALVENO.UI.ViewModels.Settings;
using Telerik.Windows.Controls;
using MediaColor = System.Windows.Media.Color;
using WindowsColor = System.Drawing.Color;

namespace GALVENO.UI.ViewModels.Properties
{
	/// <summary>
	/// This is class containig model information about color.
	/// </summary>
	public class ColorModel : IXmlSerializable
	{
		/// <summary>
		/// Color
		/// </summary>
		public MediaColor Color
		{
			get;
			set;
		}

		/// <summary>
		/// Brush
		/// </summary>
		public System.Windows.Media.Brush Brush
		{
			get
			{
				return Color.ToBrush();
			}
		}

		/// <summary>
		/// Creates ColorModel
		/// </summary>
		public ColorModel(MediaColor color)
		{
			Color = color;
		}

		/// <summary>
		/// Creates ColorModel
		/// </summary>
		public ColorModel(WindowsColor color)
		{
			Color = ColorHelper.ToMediaColor(color);
		}

		/// <summary>
		/// CTOR for Xml serialization
		/// </summary>
		public ColorModel()
		{
		}

		/// <summary>
		/// GetSchema method.
		/// </summary>
		/// <returns>Schema</returns>
		public XmlSchema GetSchema()
		{
			// Null is the expected return for IXmlSerializable.
			return null;
		}

		/// <summary>
		/// ReadXml method
		/// </summary>
		/// <param name="reader">Reader</param>
		public void ReadXml(XmlReader reader)
		{
			// ReadString takes the element text, and the following Read moves past the end tag so
			// the serializer can continue.
			Color = ColorHelper.ToMediaColor(SerializationHelper.ToColor(reader.ReadString()));
			reader.Read();
		}

		/// <summary>
		/// WriteXml method
		/// </summary>
		/// <param name="writer">Writer</param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteString(Color.ToDrawingColor().ToSerializableString());
		}

		public override string ToString()
		{
			return Color.ToDrawingColor().ToSerializableString();
		}

		/// <summary>
		/// Equality compares only the color. GetHashCode is not overridden to match.
		/// </summary>
		public override bool Equals(Object obj)
		{
			return	obj != null &&
					obj is ColorModel &&
					(obj as ColorModel).Color == Color;
		}
	}
}
