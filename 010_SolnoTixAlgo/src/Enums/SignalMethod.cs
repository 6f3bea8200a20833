/*
 * Two signal modes, each with a Description attribute that holds its display text.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Enums
{
    public enum SignalMethod
    {
        [Description("Alert For All Signals")]
        AlertForAll,

        [Description("Always In The Market")]
        AlwaysInTheMarket
    }
}
