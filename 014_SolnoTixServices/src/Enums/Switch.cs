/*
 * On is zero and therefore the default value; Off is 1.
 */
namespace SolnoTix.Services.Enums
{
	public enum Switch
	{
		On,
		Off
	}
}
