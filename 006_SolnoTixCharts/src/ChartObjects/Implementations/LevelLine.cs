/*
 * Optional color, dash style and width for one level line. Null values fall back to defaults set
 * elsewhere.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Xml.Serialization;

	using GALVENO.UI.Helpers.Serialization;

	public class LevelLine
	{
		[XmlIgnore]
		public Color? Color { get; set; }

		public DashStyle? Style { get; set; }

		public int? Width { get; set; }

		/// <summary>
		/// Color is XmlIgnore, so this string is the form that is serialized.
		/// </summary>
		public string ColorValue
		{
			get { return this.Color.ToSerializableString(); }
			set { this.Color = value.ToNullableColor(); }
		}

		/// <summary>
		/// It is true once any of the three values is set.
		/// </summary>
		public virtual bool HasCustomProperties =>
			this.Color.HasValue ||
			this.Width.HasValue ||
			this.Style.HasValue;
	}
}
