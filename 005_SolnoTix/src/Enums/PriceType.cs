/*
 * Chooses which side of a quote to read: ask, bid or midpoint.
 */
namespace SolnoTix.Enums
{
    public enum PriceType
    {
        Ask = 0,
        Bid = 1,
        Mid = 2
    }
}
