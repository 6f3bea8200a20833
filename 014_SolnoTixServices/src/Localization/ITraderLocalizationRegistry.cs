using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Localization
{
	/// <summary>
	///   Adds trader specific functionality to the localization registry.
	/// </summary>
	public interface ITraderLocalizationRegistry : ILocalizationRegistry
	{
		/// <summary>
		/// A null language selects the default language.
		/// </summary>
		IDictionary<int, string> GetLookups(SystemLookupType type, int? language = null);

		string GetLookupText(SystemLookupType type, int id, int? language = null);
	}
}
