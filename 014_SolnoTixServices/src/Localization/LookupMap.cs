/*
 * Per-culture table mapping each lookup type to its id-to-text dictionary.
 */
using IxneDor.Collections;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Localization
{
	public class LookupMap : SerializableDictionary<SystemLookupType, SerializableDictionary<int, string>>
	{
	}
}
