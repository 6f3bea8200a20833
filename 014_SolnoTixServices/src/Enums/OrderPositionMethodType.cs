/*
 * Starts at 1, so LongAndShort is 2 and zero is unnamed.
 */
namespace SolnoTix.Services.Enums
{
	public enum OrderPositionMethodType
	{
		LongOrShortOnly = 1,
		LongAndShort
	}
}
