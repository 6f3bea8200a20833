using System.ComponentModel;

namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Description strings give the names shown to the user.
    /// </summary>
    public enum SignalMethod
    {
        [Description("Alert For All Signals")]
        AlertForAll,

        [Description("Always In The Market")]
        AlwaysInTheMarket,

        /// <summary>
        /// Other names of alerting on every signal.
        /// </summary>
        All = AlertForAll,

        AllSignals = AlertForAll,

        AllTrades = AlertForAll,

        Normal = AlertForAll,

        Single = AlertForAll,

        PotentialSignals = AlertForAll,

        RawModelSetupSignals = AlertForAll,

        CrossoverOnly = AlertForAll,

        LongAndShortSignals = AlertForAll,

        /// <summary>
        /// Other names of staying in the market, reversing on each signal.
        /// </summary>
        AlwaysIn = AlwaysInTheMarket,

        TradingSystem = AlwaysInTheMarket
    }
}
