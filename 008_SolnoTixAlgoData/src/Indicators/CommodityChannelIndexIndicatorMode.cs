/*
 * Chooses between two CCI formulas; each member's Description attribute supplies the name shown to
 * users.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Data.Indicators
{
    public enum CommodityChannelIndexIndicatorMode
    {
        [Description("Donald Lambert Formula")]
        DonaldLambertFormula = 0,
        [Description("Meta Stock Equivalent Formula")]
        MetaStockEquivalentFormula = 1
    }
}
