/*
 * Bull is 0, so it is the default value and KnockoutInfoDto's fallback.
 */
namespace SolnoTix.Enums
{
    public enum BullBear
    {
        Bull,
        Bear
    }
}
