/*
 * Provides a do-nothing implementation of IChartObjectVisitor, with one empty virtual Visit method
 * per chart object type, each ignoring its argument. ConnectionPointVisitor derives from it
 * directly, and ClickVisitor and MoveCompletedVisitor derive from it through PartAwareVisitor.
 * Each one overrides only the object types it handles, so visiting any other type leaves both the
 * object and the visitor unchanged. If a method is added to IChartObjectVisitor, a matching method
 * must be added here, or this class no longer compiles.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    /// <summary>
    /// The class is not abstract, so an instance of it can be used on its own as a visitor that
    /// does nothing.
    /// </summary>
    public class ChartObjectVisitorBase : IChartObjectVisitor
    {
        public virtual void VisitRateBalloon(RateBalloon balloon)
        {
        }

        public virtual void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
        }

        public virtual void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
        }

        public virtual void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
        }

        public virtual void VisitSymbol(Symbol symbol)
        {
        }

        public virtual void VisitPositionBalloon(PositionBalloon balloon)
        {
        }

        public virtual void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
        }

        /// <summary>
        /// This method receives ConditionalOrderBalloon instances. ClickVisitor,
        /// ConnectionPointVisitor and MoveCompletedVisitor each override it for that balloon type.
        /// </summary>
        public virtual void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
        }

        public virtual void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
        }

        public virtual void VisitHorizontalLine(HorizontalLine line)
        {
        }

        public virtual void VisitVerticalLine(VerticalLine line)
        {
        }

        public virtual void VisitTriangle(Triangle triangle)
        {
        }

        public virtual void VisitParallelogram(Parallelogram parallelogram)
        {
        }

        public virtual void VisitEllipse(Ellipse ellipse)
        {
        }

        public virtual void VisitTrendLine(TrendLine trenLine)
        {
        }

        public virtual void VisitTrendLineByAngle(TrendLineByAngle line)
        {
        }

        public virtual void VisitRegressionLine(RegressionLine line)
        {
        }

        public virtual void VisitGannLine(GannLine line)
        {
        }

        public virtual void VisitGannFan(GannFan fan)
        {
        }

        public virtual void VisitGannGrid(GannGrid grid)
        {
        }

        public virtual void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
        }

        public virtual void VisitFibonacciFan(FibonacciFan fan)
        {
        }

        public virtual void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
        }

        public virtual void VisitFibonacciArc(FibonacciArc arc)
        {
        }

        public virtual void VisitFibonacciChannel(FibonacciChannel channel)
        {
        }

        public virtual void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
        }

        public virtual void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
        }

        public virtual void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
        }

        public virtual void VisitIndicatorObject(IndicatorObject indicatorObject)
        {
        }

        public virtual void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
        }

        public virtual void VisitEquidistantChannel(EquidistantChannel channel)
        {
        }

        public virtual void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
        }

        /// <summary>
        /// MoveCompletedVisitor calls this base version after clearing the comment's width flag.
        /// PartAwareVisitor does not override it, so that call reaches this empty body and adds
        /// nothing.
        /// </summary>
        public virtual void VisitComment(Comment comment)
        {
        }

        public virtual void VisitPriceAlert(PriceAlertObject priceAlert)
        {
        }

        public virtual void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
        {
        }

        public virtual void VisitFreeHand(FreeHand curve)
        {
        }

        public virtual void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon)
        {
        }
    }
}
