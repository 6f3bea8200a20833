/*
 * Describes a dated quote with ask, bid and mid prices, plus lookup by PriceType.
 */
using SolnoTix.Enums;

namespace SolnoTix.Interfaces
{
    public interface ITick : IDatePoint
    {
        decimal Ask { get; }
        decimal Bid { get; }
        decimal Mid { get; }

        decimal GetPrice(PriceType priceType);
    }
}
