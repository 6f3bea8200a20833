using IxneDor.Localization;
using System.Collections.Generic;

namespace GALVENO.Services.Localization
{
	/// <summary>
	/// Contains translated client names in certain languages.
	/// </summary>
	public class LanguageMap
	{
		/// <summary>
		/// Constants containing the language keys which are used in the command line
		/// </summary>
		public const string KeyEnglish		= "en";
		/// <summary>
		/// Only English, Arabic and Japanese have command line keys; the other languages in the map
		/// have no key constant here.
		/// </summary>
		public const string KeyArabic		= "ar";
		public const string KeyJapanese		= "ja";

		/// <summary>
		/// Default language key.
		/// </summary>
		public const string KeyDefault		= KeyEnglish;

		/// <summary>
		/// Storage of language code - string pairs.
		/// </summary>
		private readonly Dictionary<Language, string> _storage;

		/// <summary>
		/// Gets the translation for the provided language code.
		/// </summary>
		/// <param name="language">Code of the language.</param>
		/// <returns>Translated string.</returns>
		public string this[Language language] => _storage[language];
		
		/// <summary>
		/// Creates an instance of this object.
		/// </summary>
		/// <param name="english">English language translation.</param>
		/// <param name="arabic">Arabic language translation.</param>
		/// <param name="german">German language translation.</param>
		/// <param name="chinese">Chinese translation.</param>
		/// <param name="hungarian">Hungarian language translation.</param>
		/// <param name="polish">Polish language translation.</param>
		/// <param name="japanese">Japanese language translation.</param>
		public LanguageMap(string english		= KeyDefault,
						   string arabic		= KeyDefault,
						   string german		= KeyDefault,
						   string chinese		= KeyDefault,
						   string hungarian		= KeyDefault,
						   string polish		= KeyDefault,
						   string japanese		= KeyDefault)
		{
			// Every Language value listed gets an entry, so the indexer never throws for these
			// seven. Any omitted argument defaults to the key string "en", not to the English
			// translation, so LanguageMap("Client") yields "en" for Arabic.
			_storage = new Dictionary<Language, string>
			{
				{ Language.English, english },
				{ Language.Arabic, arabic },
				{ Language.German, german },
				{ Language.Chinese, chinese },
				{ Language.Hungarian, hungarian },
				{ Language.Polish, polish },
				{ Language.Japanese, japanese }
			};
		}
	}
}
