/*
 * Sorts chart objects by concrete type into a ChartObjectCollectionState through double dispatch:
 * each object's Accept calls the matching Visit method, which appends the object to the list for
 * its kind. GetState makes a new visitor for every call, so results from separate calls never
 * share lists. Kinds without an override below add nothing to the state in this class.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using GALVENO.Services;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public static class StateSerializerVisitorHelper
    {
        /// <summary>
        /// A null sequence gives null rather than an empty state. An empty sequence gives the
        /// freshly built state, and items appear in each list in enumeration order.
        /// </summary>
        public static ChartObjectCollectionState GetState(this IEnumerable<IChartObject> objects)
        {
            if (objects == null)
            {
                return null;
            }

            var visitor = new StateSerializerVisitor();
            // Every object is visited exactly once here, in sequence order.
            objects.ForEach(p => p.Accept(visitor));
            return visitor.CollectionState;
        }
    }
    
    /// <summary>
    /// Serializes chart objects to collection state.
    /// </summary>
    public class StateSerializerVisitor : ChartObjectVisitorBase
    {
        /// <summary>
        /// The setter is public, so assigning a new state sends all later visits into it.
        /// </summary>
        public ChartObjectCollectionState CollectionState { get; set; }

        public StateSerializerVisitor()
        {
            // Each visitor starts with its own new state.
            CollectionState = new ChartObjectCollectionState();
        }

        public override void VisitFreeHand(FreeHand curve)
        {
            // No duplicate check is made, so an object that is visited twice is added twice.
            CollectionState.FreeHands.Add(curve);
        }

        public override void VisitRateBalloon(RateBalloon balloon)
        {
            CollectionState.RateBalloons.Add(balloon);
        }

        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            // Indicator order balloons are kept apart from indicator balloons, which go to
            // IndicatorBalloons.
            CollectionState.IndicatorOrders.Add(order);
        }        

        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            CollectionState.PositionBalloons.Add(balloon);
        }

        public override void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon)
        {
            CollectionState.KnockoutLevelBalloons.Add(balloon);
        }

        public override void VisitSymbol(Symbol symbol)
        {
            CollectionState.Symbols.Add(symbol);
        }

        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            // Conditional order balloons are stored in the StopLimitOrderBalloons list.
            CollectionState.StopLimitOrderBalloons.Add(balloon);
        }

        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            // Attached order balloons get their own list, separate from the other order balloon
            // kinds.
            CollectionState.AttachedOrderBalloons.Add(balloon);
        }

        public override void VisitHorizontalLine(HorizontalLine line)
        {
            CollectionState.HorizontalLines.Add(line);
        }

        public override void VisitVerticalLine(VerticalLine line)
        {
            CollectionState.VerticalLines.Add(line);
        }

        public override void VisitTriangle(Triangle triangle)
        {
            CollectionState.Triangles.Add(triangle);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            CollectionState.Parallelograms.Add(parallelogram);
        }

        public override void VisitEllipse(Ellipse ellipse)
        {
            CollectionState.Ellipses.Add(ellipse);
        }

        /// <summary>
        /// Trend lines and trend lines by angle go into two separate lists.
        /// </summary>
        public override void VisitTrendLine(TrendLine trenLine)
        {
            CollectionState.TrendLines.Add(trenLine);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            CollectionState.TrendLinesByAngle.Add(line);
        }

        public override void VisitRegressionLine(RegressionLine line)
        {
            // Regression lines are kept apart from the regression and deviation channel lists
            // below.
            CollectionState.RegressionLines.Add(line);
        }

        public override void VisitGannLine(GannLine line)
        {
            CollectionState.GannLines.Add(line);
        }

        public override void VisitGannFan(GannFan fan)
        {
            // Gann lines, fans and grids each have their own list.
            CollectionState.GannFans.Add(fan);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            CollectionState.GannGrids.Add(grid);
        }

        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            // Each Fibonacci drawing kind goes into a list of its own.
            CollectionState.FibonacciRetracements.Add(retracement);
        }

        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            CollectionState.FibonacciFans.Add(fan);
        }

        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            CollectionState.FibonacciTimeExtensions.Add(extension);
        }

        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            CollectionState.FibonacciArcs.Add(arc);
        }

        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            CollectionState.FibonacciChannels.Add(channel);
        }

        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            CollectionState.FibonacciExpansions.Add(expansion);
        }

        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            // Standard deviation and standard error channels are stored separately.
            CollectionState.StandardDeviationChannels.Add(channel);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            CollectionState.StandardErrorChannels.Add(channel);
        }

        public override void VisitIndicatorObject(IndicatorObject indicatorObject)
        {
            // Indicators and their balloons are split into two lists.
            CollectionState.Indicators.Add(indicatorObject);
        }

        public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
            CollectionState.IndicatorBalloons.Add(balloon);
        }

        public override void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
        {
            // Trading system balloons are kept apart from the trading systems themselves.
            CollectionState.TradingSystemBalloons.Add(balloon);
        }

        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            CollectionState.TradingSystems.Add(tradingSystem);
        }

        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            // Raff regression, equidistant and pitchfork drawings each fill their own list.
            CollectionState.RaffRegressionChannels.Add(channel);
        }

        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            CollectionState.EquidistantChannels.Add(channel);
        }

        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            CollectionState.AndrewsPitchforks.Add(pitchfork);
        }

        public override void VisitComment(Comment comment)
        {
            // Comments are collected like any other drawing, in visit order.
            CollectionState.Comments.Add(comment);
        }

        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            // Price alert objects go to PriceAlerts; the class has no separate list for alert
            // levels.
            CollectionState.PriceAlerts.Add(priceAlert);
        }
    }
}
