/*
 * Holds chart objects split by concrete type into one list per type, and flattens them back into a
 * single list of IChartObject. The constructor starts every list empty, but the public setters let
 * a caller replace any list, including with null. ToCollection passes all the lists, in a fixed
 * order, to a private params helper. That helper skips null lists and concatenates the rest into a
 * new list. ChartObjectHelper.Copy likewise ends by calling ToCollection on a cloned state.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.ChartObjects
{
    public class ChartObjectCollectionState
    {
        public List<Symbol> Symbols { get; set; }

        public List<HorizontalLine> HorizontalLines { get; set; }

        public List<VerticalLine> VerticalLines { get; set; }

        /// <summary>
        /// Holds ConditionalOrderBalloon items despite the property name; ToCollection places them
        /// third, after VerticalLines.
        /// </summary>
        public List<ConditionalOrderBalloon> StopLimitOrderBalloons { get; set; }

        public List<Triangle> Triangles { get; set; }

        public List<Parallelogram> Parallelograms { get; set; }

        public List<Ellipse> Ellipses { get; set; }

        public List<AttachedOrderBalloon> AttachedOrderBalloons { get; set; }

        public List<TrendLine> TrendLines { get; set; }

        public List<PositionBalloon> PositionBalloons { get; set; }

        public List<TrendLineByAngle> TrendLinesByAngle { get; set; }

        public List<RegressionLine> RegressionLines { get; set; }

        public List<GannLine> GannLines { get; set; }

        public List<GannFan> GannFans { get; set; }

        public List<GannGrid> GannGrids { get; set; }

        public List<FibonacciRetracement> FibonacciRetracements { get; set; }

        public List<FibonacciFan> FibonacciFans { get; set; }

        public List<FibonacciTimeExtension> FibonacciTimeExtensions { get; set; }

        public List<FibonacciArc> FibonacciArcs { get; set; }

        public List<FibonacciChannel> FibonacciChannels { get; set; }

        public List<FibonacciExpansion> FibonacciExpansions { get; set; }

        public List<StandardDeviationChannel> StandardDeviationChannels { get; set; }

        public List<StandardErrorChannel> StandardErrorChannels { get; set; }

        public List<IndicatorObject> Indicators { get; set; }

        public List<RaffRegressionChannel> RaffRegressionChannels { get; set; }

        public List<EquidistantChannel> EquidistantChannels { get; set; }

        public List<AndrewsPitchfork> AndrewsPitchforks { get; set; }

        public List<Comment> Comments { get; set; }

        public List<PriceAlertObject> PriceAlerts { get; set; }

        public List<IndicatorOrderBalloon> IndicatorOrders { get; set; }

        public List<TradingSystemObject> TradingSystems { get; set; }

        public List<IndicatorBalloonObject> IndicatorBalloons { get; set; }

        public List<TradingSystemBalloonObject> TradingSystemBalloons { get; set; }

        public List<RateBalloon> RateBalloons { get; set; }

        public List<FreeHand> FreeHands { get; set; }

        public List<KnockoutLevelBalloon> KnockoutLevelBalloons { get; set; }

        /// <summary>
        /// Every list starts empty, so a fresh state can be filled or flattened without null
        /// checks. The attribute only silences the code-analysis warning about coupling to many
        /// classes, which referencing one list type per chart object kind triggers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public ChartObjectCollectionState()
        {
            Symbols = new List<Symbol>();
            HorizontalLines = new List<HorizontalLine>();
            VerticalLines = new List<VerticalLine>();
            StopLimitOrderBalloons = new List<ConditionalOrderBalloon>();
            AttachedOrderBalloons = new List<AttachedOrderBalloon>();
            Triangles = new List<Triangle>();
            Parallelograms = new List<Parallelogram>();
            Ellipses = new List<Ellipse>();
            TrendLines = new List<TrendLine>();
            PositionBalloons = new List<PositionBalloon>();
            TrendLinesByAngle = new List<TrendLineByAngle>();
            RegressionLines = new List<RegressionLine>();
            GannLines = new List<GannLine>();
            GannFans = new List<GannFan>();
            GannGrids = new List<GannGrid>();
            FibonacciRetracements = new List<FibonacciRetracement>();
            FibonacciFans = new List<FibonacciFan>();
            FibonacciTimeExtensions = new List<FibonacciTimeExtension>();
            FibonacciArcs = new List<FibonacciArc>();
            FibonacciChannels = new List<FibonacciChannel>();
            FibonacciExpansions = new List<FibonacciExpansion>();
            StandardDeviationChannels = new List<StandardDeviationChannel>();
            StandardErrorChannels = new List<StandardErrorChannel>();
            Indicators = new List<IndicatorObject>();
            RaffRegressionChannels = new List<RaffRegressionChannel>();
            EquidistantChannels = new List<EquidistantChannel>();
            AndrewsPitchforks = new List<AndrewsPitchfork>();
            Comments = new List<Comment>();
            PriceAlerts = new List<PriceAlertObject>();
            IndicatorOrders = new List<IndicatorOrderBalloon>();
            TradingSystems = new List<TradingSystemObject>();
            IndicatorBalloons = new List<IndicatorBalloonObject>();
            TradingSystemBalloons = new List<TradingSystemBalloonObject>();
            RateBalloons = new List<RateBalloon>();
            FreeHands = new List<FreeHand>();
            KnockoutLevelBalloons = new List<KnockoutLevelBalloon>();
        }

        public IList<IChartObject> ToCollection()
        {
            // The argument order fixes the order of the flattened result and differs in places
            // from the property order: AttachedOrderBalloons comes before Triangles, and
            // IndicatorBalloons directly after Indicators. Each List<T> is accepted as
            // IEnumerable<IChartObject> through interface covariance, which works because every
            // element type is a reference type implementing IChartObject.
            return ToCollection(Symbols, HorizontalLines, VerticalLines, StopLimitOrderBalloons, AttachedOrderBalloons, Triangles, Parallelograms, Ellipses, 
                TrendLines, PositionBalloons, TrendLinesByAngle, RegressionLines, GannLines, GannFans, GannGrids, FibonacciRetracements, FibonacciFans, 
                FibonacciTimeExtensions, FibonacciArcs, FibonacciChannels, FibonacciExpansions, StandardDeviationChannels, StandardErrorChannels, Indicators, 
                IndicatorBalloons, RaffRegressionChannels, EquidistantChannels, AndrewsPitchforks, Comments, PriceAlerts, IndicatorOrders, TradingSystems, 
                TradingSystemBalloons, RateBalloons, FreeHands, KnockoutLevelBalloons);
        }

        /// <summary>
        /// Builds a new list on every call, so adding to or removing from the result never changes
        /// the typed lists. The chart objects themselves are shared by reference, not copied.
        /// </summary>
        private static IList<IChartObject> ToCollection(params IEnumerable<IChartObject>[] objects)
        {
            var chartObjects = new List<IChartObject>();
            // Null lists are skipped rather than causing an exception, so a state whose setters
            // assigned null still flattens; for example two Symbols, a null HorizontalLines and
            // one TrendLine give three items, the two symbols first.
            objects.Where(e => e != null).ForEach(chartObjects.AddRange);
            return chartObjects;
        }
    }
}
