/*
 * A pub-sub event that carries the full array of open positions after each change.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Portfolio.Positions
{
    public class OpenPositionsSnapshotChangedEvent : CiPubSubEvent<OpenPosition[]>
    {
    }
}
