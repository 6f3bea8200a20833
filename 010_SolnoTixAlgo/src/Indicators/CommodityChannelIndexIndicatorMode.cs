/*
 * Two formula choices, each carrying a spaced display name through its Description attribute for
 * user-facing lists.
 */
using SolnoTix.Algo.Interfaces;
using System.ComponentModel;

namespace SolnoTix.Algo.Indicators
{
    public enum CommodityChannelIndexIndicatorMode
    {
        [Description("Donald Lambert Formula")]
        DonaldLambertFormula,
        [Description("Meta Stock Equivalent Formula")]
        MetaStockEquivalentFormula
    }
}
