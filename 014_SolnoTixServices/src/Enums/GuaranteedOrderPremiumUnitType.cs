/*
 * Premium unit kinds; Undefined is zero, which is the default value.
 */
namespace SolnoTix.Services.Enums
{
	public enum GuaranteedOrderPremiumUnitType
	{
		Undefined,
		MultipleOfQuantity,
		PercentOfConsideration,
	}
}
