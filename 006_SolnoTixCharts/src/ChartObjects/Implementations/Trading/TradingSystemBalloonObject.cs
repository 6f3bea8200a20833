/*
 * Trading system balloon that builds its tooltip from the adapter's parameters instead of using
 * the text builder.
 */
using System.Text;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class TradingSystemBalloonObject : AlgorithBalloonObject<ITradingSystemAdapter>
    {
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitTradingSystemBalloon(this);
        }

        public override string GetTooltipText(ITradeTextBuilder tradeTextBuilder)
        {
            return GetTooltip(Adapter);
        }

        private static string GetTooltip(IAlgorithmAdapter algo)
        {
            // No adapter or no parameters means no tooltip, returned as null rather than an empty
            // string.
            if ((algo == null) || (algo.Parameters.Length == 0))
            {
                return null;
            }

            var tooltip = new StringBuilder();
            foreach (var param in algo.Parameters)
            {
                tooltip.AppendFormat("{0} = {1} \n", param.Name, param.Value);
            }

            // Drops the last character, the final newline: parameters a=1 and b=2 give "a = 1 \nb
            // = 2 ".
            return tooltip.ToString(0, tooltip.Length - 1);
        }
    }
}
