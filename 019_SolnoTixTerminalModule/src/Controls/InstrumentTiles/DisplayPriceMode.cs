/*
 * Chooses whether an instrument tile shows its prices on one line or on two.
 */
namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public enum DisplayPriceMode
    {
        OneLine,
        TwoLine
    }
}
