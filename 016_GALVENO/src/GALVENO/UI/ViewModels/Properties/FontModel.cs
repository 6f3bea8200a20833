using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Helpers;

namespace GALVENO.UI.ViewModels.Properties
{
	/// <summary>
	/// Class containing font properties
	/// </summary>
	public class FontModel
	{
		/// <summary>
		/// Font family
		/// </summary>
		public System.Windows.Media.FontFamily Family
		{
			get; set;
		}

		/// <summary>
		/// Font weight
		/// </summary>
		public FontWeight Weight
		{
			get; set;
		}

		/// <summary>
		/// Font size
		/// </summary>
		public double Size
		{
			get; set;
		}

		/// <summary>
		/// Font style
		/// </summary>
		public FontStyle Style
		{
			get; set;
		}

		/// <summary>
		/// Color
		/// </summary>
		public System.Windows.Media.Color Color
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
		/// Text decorations
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Is used in the serialization")]
		public TextDecorationCollection Decorations
		{
			get { return _decorations; }

			set { _decorations = value; }
		}

		/// <summary>
		/// Starts as an empty collection instead of null, so callers can add decorations straight
		/// away.
		/// </summary>
		private TextDecorationCollection _decorations = new TextDecorationCollection();

		/// <summary>
		/// Font stretch
		/// </summary>
		public FontStretch Stretch
		{
			get; set;
		}
	}
}
