/*
 * Selects the alerting style: alert on every signal, or stay always in the market.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public enum AlertMethod
    {
        [Description("Alert for all signals")]
        AlertForAllSignals = 0,
        [Description("Always in the market")]
        AlwaysInTheMarket = 1
    }
}
