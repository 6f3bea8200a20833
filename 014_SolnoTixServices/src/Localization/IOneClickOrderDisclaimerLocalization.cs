using IxneDor.Interfaces.Localization;
using GALVENO.Services;

namespace SolnoTix.Services.Localization
{
	/// <summary>
	/// The registry that holds the texts of the one-click order disclaimer (the brand may have its own).
	/// </summary>
	public interface IOneClickOrderDisclaimerLocalization : IServiceHolder<ILocalizationRegistry>
	{
	}
}
