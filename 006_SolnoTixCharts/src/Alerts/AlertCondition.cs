/*
 * Alert trigger rules for comparing a value with a level, and whether alerts repeat.
 */
namespace SolnoTix.Charts.Alerts
{
	public enum AlertCondition
	{
		CrossesLevel,
		CrossesUnderLevel,
		CrossesOverLevel,
		GreaterThenLevel,
		GreaterOrEqualToLevel,
		LessThanLevel,
		LessOrEqualToLevel
	}

	public enum AlertRecurrency
	{
		Always,
		Once
	}
}
