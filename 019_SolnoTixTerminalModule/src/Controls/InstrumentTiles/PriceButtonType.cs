/*
 * Marks which side of the quote a tile's price button stands for, bid or offer.
 */
namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public enum PriceButtonType
    {
        Bid,
        Offer
    }
}
