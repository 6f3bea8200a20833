/*
 * Declares one Visit method per concrete chart object class, from trading balloons and symbols to
 * drawing tools, indicators, comments and alerts. It pairs with IChartObject.Accept, which
 * receives an IChartObjectVisitor, so an implementer handles each kind of object in its own typed
 * method rather than by checking types. Adding a new chart object class means adding a method
 * here, and every class implementing this interface must then implement it.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.ChartObjects
{
    public interface IChartObjectVisitor
    {
        /// <summary>
        /// Trading balloons: indicators, orders, positions, rates and attached orders.
        /// </summary>
        void VisitIndicatorBalloon(IndicatorBalloonObject balloon);
        
        void VisitTradingSystem(TradingSystemObject tradingSystem);

        void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order);

        void VisitSymbol(Symbol symbol);
        
        void VisitPositionBalloon(PositionBalloon balloon);

        void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon);

        void VisitRateBalloon(RateBalloon balloon);
        
        /// <summary>
        /// The parameter is a ConditionalOrderBalloon even though the method name says stop-limit.
        /// </summary>
        void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon);
        
        void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon);

        /// <summary>
        /// Drawing tools start here: lines, shapes, Gann and Fibonacci tools, and channels.
        /// </summary>
        void VisitHorizontalLine(HorizontalLine line);

        void VisitVerticalLine(VerticalLine line);

        void VisitTriangle(Triangle triangle);

        void VisitParallelogram(Parallelogram parallelogram);

        void VisitEllipse(Ellipse ellipse);

        void VisitTrendLine(TrendLine trenLine);

        void VisitTrendLineByAngle(TrendLineByAngle line);

        void VisitRegressionLine(RegressionLine line);

        void VisitGannLine(GannLine line);

        void VisitGannFan(GannFan fan);

        void VisitGannGrid(GannGrid grid);

        void VisitFibonacciRetracement(FibonacciRetracement retracement);

        void VisitFibonacciFan(FibonacciFan fan);

        void VisitFibonacciTimeExtension(FibonacciTimeExtension extension);

        void VisitFibonacciArc(FibonacciArc arc);

        void VisitFibonacciChannel(FibonacciChannel channel);

        void VisitFibonacciExpansion(FibonacciExpansion expansion);

        void VisitStandardDeviationChannel(StandardDeviationChannel channel);

        void VisitStandardErrorChannel(StandardErrorChannel channel);

        /// <summary>
        /// Indicator objects come between the channel tools rather than with them.
        /// </summary>
        void VisitIndicatorObject(IndicatorObject indicatorObject);

        void VisitRaffRegressionChannel(RaffRegressionChannel channel);

        void VisitEquidistantChannel(EquidistantChannel channel);

        void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork);

        void VisitComment(Comment comment);

		void VisitPriceAlert(PriceAlertObject priceAlert);

        void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon);

        void VisitFreeHand(FreeHand curve);

        void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon);
    }
}
