using System.Linq;
using System.Drawing.Printing;
using System;

namespace GALVENO.UI.ViewModels.Properties
{
	/// <summary>
	/// This is the class that contains  extension methods for the PropertieState class.
	/// </summary>
	public static class PropertiesStateExtensions
	{
		/// <summary>
		/// Separator of four values in Margin string representation.
		/// </summary>
		internal const string MarginSeparator = ",";

		/// <summary>
		/// Adds the margin to the document
		/// </summary>
		/// <param name="propertiesState">State of the properties.</param>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		public static void AddMargin(this PropertiesState propertiesState, string name, global::System.Drawing.Printing.Margins value)
		{
			if (value != null)
			{
				// The stored order is Left, Right, Top, Bottom, which matches the Margins
				// constructor order used by GetMargins. For example 10,20,30,40.
				propertiesState.AddElement(name, string.Join(MarginSeparator, value.Left, value.Right, value.Top, value.Bottom));
			}
		}

		/// <summary>
		/// Getting margin's element from document
		/// </summary>
		/// <param name="propertiesState">State of the properties.</param>
		/// <param name="key">The key.</param>
		/// <param name="defaultSource">The default source.</param>
		public static Margins GetMargins(this PropertiesState propertiesState, string key, Func<Margins> defaultSource)
		{
			var savedMargins = propertiesState.GetValue(key);
			if (string.IsNullOrEmpty(savedMargins))
				return defaultSource();

			// Only the first character of the separator is used for splitting.
			var pieces = savedMargins.Split(MarginSeparator.ToCharArray().First());
			// Fewer than four pieces, or a piece that is not an integer, throws; only a missing or
			// empty value uses the default source.
			return new Margins(int.Parse(pieces[0]), int.Parse(pieces[1]), int.Parse(pieces[2]), int.Parse(pieces[3]));
		}
	}
}
