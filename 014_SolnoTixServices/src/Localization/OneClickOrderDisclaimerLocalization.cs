/*
 * Holds the given localization registry through its base type and implements the disclaimer
 * interface without adding any members.
 */
using System.Xml.Serialization;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;

namespace SolnoTix.Services.Localization
{
	public class OneClickOrderDisclaimerLocalization : ServiceHolder<ILocalizationRegistry>,
		IOneClickOrderDisclaimerLocalization
	{
		public OneClickOrderDisclaimerLocalization(ILocalizationRegistry service) : base(service)
		{
		}
	}
}
