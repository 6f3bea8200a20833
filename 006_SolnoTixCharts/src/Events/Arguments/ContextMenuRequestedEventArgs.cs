/*
 * Carries a context menu request: the point, the frame, the menu type and, optionally, the chart
 * object that was clicked. One public constructor derives the menu type from the object's runtime
 * type. The other takes the type directly and leaves the object null. Both chain into a private
 * constructor that rejects a null frame. GetMenuType maps chart object classes to menu types
 * through a chain of type tests checked in order, with Default for null or unmatched objects.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Events.Arguments
{
    /// <summary>
    /// Used when context menu requested.
    /// </summary>
    public class ContextMenuRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Point where menu requested.
        /// </summary>
        public Point Position { get; }

        /// <summary>
        /// Frame where menu is requested.
        /// </summary>
        public IFrame Frame { get; }

        /// <summary>
        /// Gets the menu type.
        /// </summary>
        public ContextMenuType MenuType { get; }

        /// <summary>
        /// Associated object.
        /// </summary>
        public object AssociatedObject { get; }

        /// <summary>
        /// Creates an instance of <see cref="ContextMenuRequestedEventArgs" />
        /// </summary>
        /// <param name="point">Point where menu requested.</param>
        /// <param name="frame">Frame where menu is requested..</param>
        /// <param name="associatedObject">Chart Object where menu is requested.</param>
        public ContextMenuRequestedEventArgs(Point point, IFrame frame, IChartObject associatedObject)
            : this(point, frame, GetMenuType(associatedObject), associatedObject)
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="ContextMenuRequestedEventArgs" />
        /// </summary>
        /// <param name="point">Point where menu requested.</param>
        /// <param name="frame">Frame where menu is requested..</param>
        /// <param name="type">Chart Object where menu is requested.</param>
        public ContextMenuRequestedEventArgs(Point point, IFrame frame, ContextMenuType type)
            : this(point, frame, type, null)
        {
        }

        /// <summary>
        /// The only place where values are checked and stored: a null frame throws
        /// ArgumentNullException, while associatedObject may be null.
        /// </summary>
        private ContextMenuRequestedEventArgs(Point point, IFrame frame, ContextMenuType type, IChartObject associatedObject)
        {
            if (frame == null)
            {
                throw new ArgumentNullException("frame");
            }

            MenuType = type;
            Position = point;
            AssociatedObject = associatedObject;
            Frame = frame;
        }


        /// <summary>
        /// The tests run top to bottom and the first match wins. If one listed class derives from
        /// another, the derived test must come before the base test; otherwise the derived object
        /// gets the base class's menu.
        /// </summary>
        private static ContextMenuType GetMenuType(IChartObject clickedObject)
        {
            if (clickedObject == null)
            {
                // A request made away from any object gets the general chart menu.
                return ContextMenuType.Default;
            }

            if (clickedObject is Symbol)
            {
                return ContextMenuType.Symbol;
            }

            if (clickedObject is HorizontalLine)
            {
                return ContextMenuType.HorizontalLine;
            }

            if (clickedObject is VerticalLine)
            {
                return ContextMenuType.VerticalLine;
            }

            if (clickedObject is FreeHand)
            {
                return ContextMenuType.FreeHand;
            }

            // Written with its namespace, so the name resolves to the Ellipse type in
            // ChartObjects.Implementations.
            if (clickedObject is ChartObjects.Implementations.Ellipse)
            {
                return ContextMenuType.Ellipse;
            }

            if (clickedObject is Parallelogram)
            {
                return ContextMenuType.Parallelogram;
            }

            if (clickedObject is Triangle)
            {
                return ContextMenuType.Triangle;
            }

            // Menu names do not always follow class names: ConditionalOrderBalloon maps to Order.
            if (clickedObject is ConditionalOrderBalloon)
            {
                return ContextMenuType.Order;
            }

            if (clickedObject is PriceAlertObject)
            {
                return ContextMenuType.PriceAlert;
            }

            if (clickedObject is IndicatorOrderBalloon)
            {
                return ContextMenuType.IndicatorOrder;
            }

            if (clickedObject is TradingSystemObject)
            {
                return ContextMenuType.TradingSystem;
            }

            // The trading system object and its balloon share the same TradingSystem menu.
            if (clickedObject is TradingSystemBalloonObject)
            {
                return ContextMenuType.TradingSystem;
            }

            if (clickedObject is AttachedOrderBalloon)
            {
                return ContextMenuType.AttachedOrder;
            }

            // TrendLineByAngle is tested before TrendLine; if it derives from TrendLine, this
            // order keeps it from receiving the plain trend line menu.
            if (clickedObject is TrendLineByAngle)
            {
                return ContextMenuType.TrendLineByAngle;
            }

            if (clickedObject is TrendLine)
            {
                return ContextMenuType.TrendLine;
            }

            // PositionBalloon and AmalgamatePositionBalloon are tested separately and get
            // different menus.
            if (clickedObject is PositionBalloon)
            {
                return ContextMenuType.Position;
            }

            if (clickedObject is AmalgamatePositionBalloon)
            {
                return ContextMenuType.AmalgamatePosition;
            }

            if (clickedObject is RegressionLine)
            {
                return ContextMenuType.RegressionLine;
            }

            if (clickedObject is GannLine)
            {
                return ContextMenuType.GannLine;
            }

            if (clickedObject is GannFan)
            {
                return ContextMenuType.GannFan;
            }

            if (clickedObject is GannGrid)
            {
                return ContextMenuType.GannGrid;
            }

            if (clickedObject is FibonacciRetracement)
            {
                return ContextMenuType.FibonacciRetracement;
            }

            if (clickedObject is FibonacciFan)
            {
                return ContextMenuType.FibonacciFan;
            }

            if (clickedObject is FibonacciTimeExtension)
            {
                return ContextMenuType.FibonacciTimeExtension;
            }

            if (clickedObject is FibonacciArc)
            {
                return ContextMenuType.FibonacciArc;
            }

            if (clickedObject is FibonacciChannel)
            {
                return ContextMenuType.FibonacciChannel;
            }

            if (clickedObject is FibonacciExpansion)
            {
                return ContextMenuType.FibonacciExpansion;
            }


            if (clickedObject is StandardDeviationChannel)
            {
                return ContextMenuType.StandardDeviationChannel;
            }

            if (clickedObject is StandardErrorChannel)
            {
                return ContextMenuType.StandardErrorChannel;
            }

            if (clickedObject is RaffRegressionChannel)
            {
                return ContextMenuType.RaffRegressionChannel;
            }

            if (clickedObject is EquidistantChannel)
            {
                return ContextMenuType.EquidistantChannel;
            }

            if (clickedObject is AndrewsPitchfork)
            {
                return ContextMenuType.AndrewsPitchfork;
            }

            if (clickedObject is IndicatorObject)
            {
                return ContextMenuType.IndicatorObject;
            }

            // The indicator object and its balloon share the IndicatorObject menu, just as the
            // trading system pair does.
            if (clickedObject is IndicatorBalloonObject)
            {
                return ContextMenuType.IndicatorObject;
            }

            if (clickedObject is Comment)
            {
                return ContextMenuType.Comment;
            }

            // Any chart object type not matched above falls back to Default, the same menu as a
            // null object; a new object type needs its own branch here to get a specific menu.
            return ContextMenuType.Default;
        }
    }
}
