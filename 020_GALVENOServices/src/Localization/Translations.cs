using System.Collections.Generic;
using System.Globalization;

namespace GALVENO.Services.Localization
{
	/// <summary>
	/// Contains translations in a certain language, including a map 
	/// </summary>
	public sealed class Translations
	{
		/// <summary>
		/// Contains the standardized code - translated string pairs.
		/// ie:KEY_USE_TOUCHSCREEN, RFID OLVASÓ HASZNÁLATA
		/// </summary>
		public Dictionary<string, string> Map { get; private set; }

		/// <summary>
		/// Current culture information.
		/// </summary>
		public CultureInfo Culture { get; private set; }

		/// <summary>
		/// Database identifier.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Creates an instance of this type.
		/// </summary>
		/// <param name="culture">Culture information</param>
		public Translations(CultureInfo culture)
		{
			// The map starts empty and is only replaced inside this class, so callers fill it
			// through Map's own methods. Keys are compared with case sensitivity.
			Map = new Dictionary<string, string>();
			Culture = culture;
		}
	}
}
