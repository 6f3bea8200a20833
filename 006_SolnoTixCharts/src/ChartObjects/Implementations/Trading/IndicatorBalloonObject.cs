/*
 * Indicator balloon whose customisation status comes only from its Parent, ignoring its own colour
 * overrides; with no Parent it reports none. Visitors reach it through VisitIndicatorBalloon.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class IndicatorBalloonObject : AlgorithBalloonObject<IIndicatorAdapter>
    {
        public override bool HasCustomProperties
        {
            get
            {
                return Parent != null && Parent.HasCustomProperties;
            }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitIndicatorBalloon(this);
        }
    }
}
