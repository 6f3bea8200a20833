/*
 * Client preference kinds whose Description attributes hold string codes; for example,
 * MarketPriceTolerances maps to PRICE_TOLERANCE_VALUES. Values run from zero in declaration order,
 * so reordering changes them.
 */
using System.ComponentModel;

namespace SolnoTix.Services.Enums
{
	public enum ClientPreferenceType
	{
		[Description("HEDGE_PREFERENCE")]
		HedgePreference,

		[Description("MARKET_QUANTITIES")]
		MarketQuantities,

		[Description("RECOGNIA_EMAIL")]
		RecogniaSendEmail,
		
		[Description("expandAOP")]
		ExpandAmalgamatedPositions,

		[Description("Alerts_Email")]
		AlertsEmail,

		[Description("Alerts_Push")]
		AlertsPushNotification,

		[Description("PIIMessage")]
		PiiMessages,

		[Description("PRICE_TOLERANCE_VALUES")]
		MarketPriceTolerances
	}
}
