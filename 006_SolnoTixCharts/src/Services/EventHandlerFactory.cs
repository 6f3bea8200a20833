/*
 * Turns an EventHandlerType value into the chart input handler for that mode, and gets each
 * handler from a delegate injected for that handler type. The constructor rejects any null
 * delegate and stores all of them. Create then switches on the mode and invokes only the matching
 * delegate, so no handler is obtained until its mode is requested. Symbol drawing is the one mode
 * that uses the extra argument: CreateSymbolHandler fetches the handler and writes the symbol
 * string onto it before handing it back. A mode with no case is rejected with
 * ArgumentOutOfRangeException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SolnoTix.Charts.EventHandlers;
using SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing;
using SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing;
using SolnoTix.Charts.EventHandlers.Crosshair;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.Services
{
    /// <summary>
    /// A mode handled here needs five things kept in step: a field, a constructor parameter, a null
    /// check, an assignment and a switch case. Nothing ties them together except this code.
    /// </summary>
    public class EventHandlerFactory : IEventHandlerFactory
    {
        /// <summary>
        /// Each field holds a delegate, not a handler instance. Calling the delegate is what yields
        /// the handler, so the supplier of the delegate decides whether repeated Create calls for a
        /// mode return new objects or the same one.
        /// </summary>
        private readonly Func<CrossHairEventHandler> _getCrossHairEventHandler;
        /// <summary>
        /// Only CreateSymbolHandler uses this delegate, and its result is the only one that is
        /// modified after it is obtained.
        /// </summary>
        private readonly Func<SymbolDrawingEventHandler> _getSymbolDrawingEventHandler;
        private readonly Func<SelectionRangeHandler> _getSelectionRangeHandler;
        private readonly Func<ChartEventHandler> _getChartEventHandler;
        private readonly Func<HorizontalLineDrawingEventHandler> _getHorizontalLineDrawingEventHandler;
        private readonly Func<VerticalLineDrawingEventHandler> _getVerticalLineDrawingEventHandler;
        /// <summary>
        /// The trend-line mode is served by the generic vector line handler closed over TrendLine,
        /// not by a dedicated trend-line handler class.
        /// </summary>
        private readonly Func<VectorChartLineDrawingEventHandler<TrendLine>> _getVectorChartLineDrawingEventHandlerTrendLine;
        private readonly Func<TriangleDrawingEventHandler> _getTriangleDrawingEventHandler;
        private readonly Func<ParallelogramDrawingEventHandler> _getParallelogramDrawingEventHandler;
        private readonly Func<EllipseDrawingEventHandler> _getEllipseDrawingEventHandler;
        private readonly Func<TrendLineByAngleDrawingEventHandler> _getTrendLineByAngleDrawingEventHandler;
        /// <summary>
        /// These four fields share one generic handler type, ChannelObjectBaseDrawingEventHandler,
        /// each closed over a different channel object. The type argument alone decides which
        /// object a mode draws.
        /// </summary>
        private readonly Func<ChannelObjectBaseDrawingEventHandler<RegressionLine>> _getChannelObjectBaseDrawingEventHandlerRegressionLine;
        private readonly Func<ChannelObjectBaseDrawingEventHandler<StandardDeviationChannel>> _getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel;
        private readonly Func<ChannelObjectBaseDrawingEventHandler<StandardErrorChannel>> _getChannelObjectBaseDrawingEventHandlerStandardErrorChannel;
        private readonly Func<ChannelObjectBaseDrawingEventHandler<RaffRegressionChannel>> _getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel;
        private readonly Func<GannLineDrawingEventHandler> _getGannLineDrawingEventHandler;
        private readonly Func<GannFanDrawingEventHandler> _getGannFanDrawingEventHandler;
        private readonly Func<GannGridDrawingEventHandler> _getGannGridDrawingEventHandler;
        private readonly Func<FibonacciRetracementDrawingEventHandler> _getFibonacciRetracementDrawingEventHandler;
        private readonly Func<FibonacciFanDrawingEventHandler> _getFibonacciFanDrawingEventHandler;
        private readonly Func<FibonacciTimeExtensionDrawingEventHandler> _getFibonacciTimeExtensionDrawingEventHandler;
        private readonly Func<FibonacciArcDrawingEventHandler> _getFibonacciArcDrawingEventHandler;
        private readonly Func<FibonacciChannelDrawingEventHandler> _getFibonacciChannelDrawingEventHandler;
        private readonly Func<FibonacciExpansionDrawingEventHandler> _getFibonacciExpansionDrawingEventHandler;
        private readonly Func<EquidistantChannelDrawingEventHandler> _getEquidistantChannelDrawingEventHandler;
        private readonly Func<AndrewsPitchforkDrawingEventHandler> _getAndrewsPitchforkDrawingEventHandler;
        private readonly Func<CommentDrawingEventHandler> _getCommentDrawingEventHandler;
        private readonly Func<ZoomDrawingEventHandler> _getZoomDrawingEventHandler;
        private readonly Func<FreeHandDrawingEventHandler> _getFreeHandDrawingEventHandler;
        private readonly Func<YRulerEventHandler> _getYRulerEventHandler;

        /// <summary>
        /// CA1006 is suppressed because parameters such as
        /// Func&lt;ChannelObjectBaseDrawingEventHandler&lt;RegressionLine&gt;&gt; nest generics.
        /// CA1506 is suppressed because the signature references one type per handler. Either rule
        /// would otherwise flag this constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public EventHandlerFactory(
            Func<CrossHairEventHandler> getCrossHairEventHandler,
            Func<SymbolDrawingEventHandler> getSymbolDrawingEventHandler,
            Func<SelectionRangeHandler> getSelectionRangeHandler,
            Func<ChartEventHandler> getChartEventHandler,
            Func<HorizontalLineDrawingEventHandler> getHorizontalLineDrawingEventHandler,
            Func<VerticalLineDrawingEventHandler> getVerticalLineDrawingEventHandler,
            Func<VectorChartLineDrawingEventHandler<TrendLine>> getVectorChartLineDrawingEventHandlerTrendLine,
            Func<TriangleDrawingEventHandler> getTriangleDrawingEventHandler,
            Func<ParallelogramDrawingEventHandler> getParallelogramDrawingEventHandler,
            Func<EllipseDrawingEventHandler> getEllipseDrawingEventHandler,
            Func<TrendLineByAngleDrawingEventHandler> getTrendLineByAngleDrawingEventHandler,
            Func<ChannelObjectBaseDrawingEventHandler<RegressionLine>> getChannelObjectBaseDrawingEventHandlerRegressionLine,
            Func<ChannelObjectBaseDrawingEventHandler<StandardDeviationChannel>> getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel,
            Func<ChannelObjectBaseDrawingEventHandler<StandardErrorChannel>> getChannelObjectBaseDrawingEventHandlerStandardErrorChannel,
            Func<ChannelObjectBaseDrawingEventHandler<RaffRegressionChannel>> getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel,
            Func<GannLineDrawingEventHandler> getGannLineDrawingEventHandler,
            Func<GannFanDrawingEventHandler> getGannFanDrawingEventHandler,
            Func<GannGridDrawingEventHandler> getGannGridDrawingEventHandler,
            Func<FibonacciRetracementDrawingEventHandler> getFibonacciRetracementDrawingEventHandler,
            Func<FibonacciFanDrawingEventHandler> getFibonacciFanDrawingEventHandler,
            Func<FibonacciTimeExtensionDrawingEventHandler> getFibonacciTimeExtensionDrawingEventHandler,
            Func<FibonacciArcDrawingEventHandler> getFibonacciArcDrawingEventHandler,
            Func<FibonacciChannelDrawingEventHandler> getFibonacciChannelDrawingEventHandler,
            Func<FibonacciExpansionDrawingEventHandler> getFibonacciExpansionDrawingEventHandler,
            Func<EquidistantChannelDrawingEventHandler> getEquidistantChannelDrawingEventHandler,
            Func<AndrewsPitchforkDrawingEventHandler> getAndrewsPitchforkDrawingEventHandler,
            Func<CommentDrawingEventHandler> getCommentDrawingEventHandler,
            Func<ZoomDrawingEventHandler> getZoomDrawingEventHandler,
            Func<FreeHandDrawingEventHandler> getFreeHandDrawingEventHandler,
            Func<YRulerEventHandler> getYRulerEventHandler)
        {
            // Every delegate is checked before any field is assigned, and the exception names the
            // first null parameter in declaration order. Without these checks, a missing delegate
            // would only surface later, as a NullReferenceException inside Create when its mode is
            // requested.
            if (getCrossHairEventHandler == null) throw new ArgumentNullException("getCrossHairEventHandler");
            if (getSymbolDrawingEventHandler == null) throw new ArgumentNullException("getSymbolDrawingEventHandler");
            if (getSelectionRangeHandler == null) throw new ArgumentNullException("getSelectionRangeHandler");
            if (getChartEventHandler == null) throw new ArgumentNullException("getChartEventHandler");
            if (getHorizontalLineDrawingEventHandler == null) throw new ArgumentNullException("getHorizontalLineDrawingEventHandler");
            if (getVerticalLineDrawingEventHandler == null) throw new ArgumentNullException("getVerticalLineDrawingEventHandler");
            if (getVectorChartLineDrawingEventHandlerTrendLine == null) throw new ArgumentNullException("getVectorChartLineDrawingEventHandlerTrendLine");
            if (getTriangleDrawingEventHandler == null) throw new ArgumentNullException("getTriangleDrawingEventHandler");
            if (getParallelogramDrawingEventHandler == null) throw new ArgumentNullException("getParallelogramDrawingEventHandler");
            if (getEllipseDrawingEventHandler == null) throw new ArgumentNullException("getEllipseDrawingEventHandler");
            if (getTrendLineByAngleDrawingEventHandler == null) throw new ArgumentNullException("getTrendLineByAngleDrawingEventHandler");
            if (getChannelObjectBaseDrawingEventHandlerRegressionLine == null) throw new ArgumentNullException("getChannelObjectBaseDrawingEventHandlerRegressionLine");
            if (getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel == null) throw new ArgumentNullException("getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel");
            if (getChannelObjectBaseDrawingEventHandlerStandardErrorChannel == null) throw new ArgumentNullException("getChannelObjectBaseDrawingEventHandlerStandardErrorChannel");
            if (getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel == null) throw new ArgumentNullException("getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel");
            if (getGannLineDrawingEventHandler == null) throw new ArgumentNullException("getGannLineDrawingEventHandler");
            if (getGannFanDrawingEventHandler == null) throw new ArgumentNullException("getGannFanDrawingEventHandler");
            if (getGannGridDrawingEventHandler == null) throw new ArgumentNullException("getGannGridDrawingEventHandler");
            if (getFibonacciRetracementDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciRetracementDrawingEventHandler");
            if (getFibonacciFanDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciFanDrawingEventHandler");
            if (getFibonacciTimeExtensionDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciTimeExtensionDrawingEventHandler");
            if (getFibonacciArcDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciArcDrawingEventHandler");
            if (getFibonacciChannelDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciChannelDrawingEventHandler");
            if (getFibonacciExpansionDrawingEventHandler == null) throw new ArgumentNullException("getFibonacciExpansionDrawingEventHandler");
            if (getEquidistantChannelDrawingEventHandler == null) throw new ArgumentNullException("getEquidistantChannelDrawingEventHandler");
            if (getAndrewsPitchforkDrawingEventHandler == null) throw new ArgumentNullException("getAndrewsPitchforkDrawingEventHandler");
            if (getCommentDrawingEventHandler == null) throw new ArgumentNullException("getCommentDrawingEventHandler");
            if (getZoomDrawingEventHandler == null) throw new ArgumentNullException("getZoomDrawingEventHandler");
            if (getFreeHandDrawingEventHandler == null) throw new ArgumentNullException("getFreeHandDrawingEventHandler");
            if (getYRulerEventHandler == null) throw new ArgumentNullException("getYRulerEventHandler");

            // The fields are readonly, so the set of delegates is fixed once construction
            // succeeds, and Create can call any of them without checking for null again.
            _getCrossHairEventHandler = getCrossHairEventHandler;
            _getSymbolDrawingEventHandler = getSymbolDrawingEventHandler;
            _getSelectionRangeHandler = getSelectionRangeHandler;
            _getChartEventHandler = getChartEventHandler;
            _getHorizontalLineDrawingEventHandler = getHorizontalLineDrawingEventHandler;
            _getVerticalLineDrawingEventHandler = getVerticalLineDrawingEventHandler;
            _getVectorChartLineDrawingEventHandlerTrendLine = getVectorChartLineDrawingEventHandlerTrendLine;
            _getTriangleDrawingEventHandler = getTriangleDrawingEventHandler;
            _getParallelogramDrawingEventHandler = getParallelogramDrawingEventHandler;
            _getEllipseDrawingEventHandler = getEllipseDrawingEventHandler;
            _getTrendLineByAngleDrawingEventHandler = getTrendLineByAngleDrawingEventHandler;
            _getChannelObjectBaseDrawingEventHandlerRegressionLine = getChannelObjectBaseDrawingEventHandlerRegressionLine;
            _getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel = getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel;
            _getChannelObjectBaseDrawingEventHandlerStandardErrorChannel = getChannelObjectBaseDrawingEventHandlerStandardErrorChannel;
            _getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel = getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel;
            _getGannLineDrawingEventHandler = getGannLineDrawingEventHandler;
            _getGannFanDrawingEventHandler = getGannFanDrawingEventHandler;
            _getGannGridDrawingEventHandler = getGannGridDrawingEventHandler;
            _getFibonacciRetracementDrawingEventHandler = getFibonacciRetracementDrawingEventHandler;
            _getFibonacciFanDrawingEventHandler = getFibonacciFanDrawingEventHandler;
            _getFibonacciTimeExtensionDrawingEventHandler = getFibonacciTimeExtensionDrawingEventHandler;
            _getFibonacciArcDrawingEventHandler = getFibonacciArcDrawingEventHandler;
            _getFibonacciChannelDrawingEventHandler = getFibonacciChannelDrawingEventHandler;
            _getFibonacciExpansionDrawingEventHandler = getFibonacciExpansionDrawingEventHandler;
            _getEquidistantChannelDrawingEventHandler = getEquidistantChannelDrawingEventHandler;
            _getAndrewsPitchforkDrawingEventHandler = getAndrewsPitchforkDrawingEventHandler;
            _getCommentDrawingEventHandler = getCommentDrawingEventHandler;
            _getZoomDrawingEventHandler = getZoomDrawingEventHandler;
            _getFreeHandDrawingEventHandler = getFreeHandDrawingEventHandler;
            _getYRulerEventHandler = getYRulerEventHandler;
        }

        /// <summary>
        /// Returns the handler for mode. Only the SymbolDrawing case reads argument, so callers
        /// such as EventHandlerHolder may pass null for any other mode. Nothing is cached here:
        /// each call goes straight to the delegate.
        /// </summary>
        public IEventHandler Create(EventHandlerType mode, object argument)
        {
            // Each case returns directly, so there is no fall-through and nothing runs after the
            // matching case.
            switch (mode)
            {
                // argument is cast straight to string. A null argument passes through as a null
                // symbol, while a non-string object throws InvalidCastException before the
                // delegate is ever called.
                case EventHandlerType.SymbolDrawing:
                    return CreateSymbolHandler((string)argument);

                case EventHandlerType.Crosshair:
                    return _getCrossHairEventHandler();

                case EventHandlerType.SelectionRange:
                    return _getSelectionRangeHandler();

                // The Default mode yields the general ChartEventHandler rather than a drawing
                // handler.
                case EventHandlerType.Default:
                    return _getChartEventHandler();

                case EventHandlerType.HorizontalLineDrawing:
                    return _getHorizontalLineDrawingEventHandler();

                case EventHandlerType.VerticalLineDrawing:
                    return _getVerticalLineDrawingEventHandler();

                // TrendLineDrawing and TrendLineByAngleDrawing map to different handler types.
                // This one uses the generic vector line handler, and the angle variant has its own
                // class.
                case EventHandlerType.TrendLineDrawing:
                    return _getVectorChartLineDrawingEventHandlerTrendLine();

                case EventHandlerType.TriangleDrawing:
                    return _getTriangleDrawingEventHandler();

                case EventHandlerType.ParallelogramDrawing:
                    return _getParallelogramDrawingEventHandler();

                case EventHandlerType.EllipseDrawing:
                    return _getEllipseDrawingEventHandler();

                case EventHandlerType.TrendLineByAngleDrawing:
                    return _getTrendLineByAngleDrawingEventHandler();

                // The four channel modes below differ only in the type argument of the shared
                // generic handler.
                case EventHandlerType.RegressionLineDrawing:
                    return _getChannelObjectBaseDrawingEventHandlerRegressionLine();

                case EventHandlerType.StandardDeviationChannelDrawing:
                    return _getChannelObjectBaseDrawingEventHandlerStandardDeviationChannel();

                case EventHandlerType.StandardErrorChannelDrawing:
                    return _getChannelObjectBaseDrawingEventHandlerStandardErrorChannel();

                case EventHandlerType.RaffRegressionChannelDrawing:
                    return _getChannelObjectBaseDrawingEventHandlerRaffRegressionChannel();

                // Each of the three Gann modes has its own handler type, with no shared generic
                // form.
                case EventHandlerType.GannLineDrawing:
                    return _getGannLineDrawingEventHandler();

                case EventHandlerType.GannFanDrawing:
                    return _getGannFanDrawingEventHandler();

                case EventHandlerType.GannGridDrawing:
                    return _getGannGridDrawingEventHandler();

                // The Fibonacci modes likewise map one-to-one onto dedicated handler types.
                case EventHandlerType.FibonacciRetracementDrawing:
                    return _getFibonacciRetracementDrawingEventHandler();

                case EventHandlerType.FibonacciFanDrawing:
                    return _getFibonacciFanDrawingEventHandler();

                case EventHandlerType.FibonacciTimeExtensionDrawing:
                    return _getFibonacciTimeExtensionDrawingEventHandler();

                case EventHandlerType.FibonacciArcDrawing:
                    return _getFibonacciArcDrawingEventHandler();

                case EventHandlerType.FibonacciChannelDrawing:
                    return _getFibonacciChannelDrawingEventHandler();

                case EventHandlerType.FibonacciExpansionDrawing:
                    return _getFibonacciExpansionDrawingEventHandler();

                case EventHandlerType.EquidistantChannelDrawing:
                    return _getEquidistantChannelDrawingEventHandler();

                case EventHandlerType.AndrewsPitchforkDrawing:
                    return _getAndrewsPitchforkDrawingEventHandler();

                case EventHandlerType.CommentDrawing:
                    return _getCommentDrawingEventHandler();

                // Zoom, comment and free-hand modes are handled like the shape modes: a plain
                // delegate call that ignores the argument.
                case EventHandlerType.ZoomDrawing:
                    return _getZoomDrawingEventHandler();

                case EventHandlerType.FreeHandDrawing:
                    return _getFreeHandDrawingEventHandler();

                // YRulerDrawing is served by YRulerEventHandler, whose name drops the Drawing
                // suffix that the mode carries.
                case EventHandlerType.YRulerDrawing:
                    return _getYRulerEventHandler();
            
                // Any value without a case ends up here, including an integer cast to
                // EventHandlerType that names no member. The exception carries only the parameter
                // name "mode".
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Obtains the symbol drawing handler and sets Symbol on that object before returning it,
        /// so the caller receives it already configured. For example, Create with SymbolDrawing and
        /// "X" returns a handler whose Symbol is "X". The assignment is made on the object the
        /// delegate returned, so any other holder of that same object also sees the new symbol.
        /// </summary>
        private IEventHandler CreateSymbolHandler(string symbol)
        {
            var handler = _getSymbolDrawingEventHandler();
            handler.Symbol = symbol;
            return handler;
        }
    }
}
