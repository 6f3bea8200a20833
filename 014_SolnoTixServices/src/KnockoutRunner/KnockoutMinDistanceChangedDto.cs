/*
 * Event payload carrying only the id of the affected market.
 */
namespace SolnoTix.Services.KnockoutRunner
{
    public class KnockoutMinDistanceChangedDto
    {
        public int MarketId { get; set; }
    }
}
