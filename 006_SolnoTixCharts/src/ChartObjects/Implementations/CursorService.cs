/*
 * Turns CursorType values into WPF cursors for the chart view and shows a mouse-placed tooltip
 * whose flow direction follows the localization registry. Most cursors are loaded from .cur files
 * in a Cursors folder next to the assembly and held in static fields, so each file is read once
 * per process. The diagonal-resize cursor is the system one, and unknown types fall back to the
 * arrow. SetCursor remembers the last type it applied, so repeated calls with the same type do not
 * touch the view. SetTooltip closes, reuses or replaces the tooltip content depending on the text
 * it gets.
 */
using System;
using SolnoTix.Charts.Interfaces;
using System.IO;
using System.Windows.Input;
using System.Windows.Data;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Enums;
using CursorType = SolnoTix.Charts.Enums.CursorType;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Service for <see cref="Cursor"/>
    /// </summary>
    internal class CursorService : ICursorService
    {
        #region Constructor
        /// <summary>
        ///     Constructor
        /// </summary>
        public CursorService(IChartView view, ILocalizationRegistry localizationRegistry)
        {
            // Both dependencies are required. Failing here keeps SetCursor and the tooltip binding
            // from failing later on null.
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            // Mouse placement makes the tooltip appear where the pointer is when it opens.
            _tooltip = new ToolTip { Placement = PlacementMode.Mouse };
            // One-way binding to the registry's FlowDirection property, so tooltip text switches
            // direction when the localization changes, with nothing written back to the registry.
            var binding = new Binding("FlowDirection") { Source = localizationRegistry, Mode = BindingMode.OneWay };
            BindingOperations.SetBinding(_tooltip, ToolTip.FlowDirectionProperty, binding);
            _view = view;
            // The cache starts at Default without assigning the view's cursor, so a first
            // SetCursor(Default) changes nothing on the view.
            _currentCursor = CursorType.Default;
        }
        #endregion
        #region Fields and Properties

        /// <summary>
        ///     Cursors directory
        /// </summary>
        private static readonly string CursorsLocation = Path.Combine(Path.GetDirectoryName(typeof(CursorService).Assembly.Location), "Cursors");

        /// <summary>
        ///     Cross hair cursor
        /// </summary>
        private static readonly Cursor CrossHairCursor = CreateCursor("cross.cur");
        /// <summary>
        ///     Hand cursor
        /// </summary>
        private static readonly Cursor HandCursor = CreateCursor("handmove.cur");
        /// <summary>
        ///     Target cursor
        /// </summary>
        private static readonly Cursor TargetCursor = CreateCursor("target.cur");
        /// <summary>
        ///     Pointer cursor
        /// </summary>
        private static readonly Cursor PointerCursor = CreateCursor("pointer.cur");
        /// <summary>
        ///     Horizontal line cursor
        /// </summary>
        private static readonly Cursor HorizontalLineCursor = CreateCursor("horizontal-line.cur");
        /// <summary>
        ///     Vertical line cursor
        /// </summary>
        private static readonly Cursor VerticalLineCursor = CreateCursor("vertical-line.cur");
        /// <summary>
        ///     Pencil cursor
        /// </summary>
        private static readonly Cursor PencilCursor = CreateCursor("pencil.cur");
        /// <summary>
        ///     Triangle cursor
        /// </summary>
        private static readonly Cursor TriangleCursor = CreateCursor("triangle.cur");
        /// <summary>
        ///     Parallelogram cursor
        /// </summary>
        private static readonly Cursor ParallelogramCursor = CreateCursor("parallelogram.cur");
        /// <summary>
        ///     Ellipse cursor
        /// </summary>
        private static readonly Cursor EllipseCursor = CreateCursor("ellipse.cur");
        /// <summary>
        ///     Rotate cursor
        /// </summary>
        private static readonly Cursor RotateCursor = CreateCursor("rotate.cur");
        /// <summary>
        ///     Fibonacci retracement cursor
        /// </summary>
        private static readonly Cursor FibonacciRetracementCursor = CreateCursor("fibonacci-retracement.cur");
        /// <summary>
        ///     Fibonacci expansion cursor
        /// </summary>
        private static readonly Cursor FibonacciExpansionCursor = CreateCursor("fibonacci-expansion.cur");
        /// <summary>
        ///     Fibonacci time extension cursor
        /// </summary>
        private static readonly Cursor FibonacciTimeExtensionCursor = CreateCursor("fibonacci-time-extension.cur");
        /// <summary>
        ///     Fibonacci channel cursor
        /// </summary>
        private static readonly Cursor FibonacciChannelCursor = CreateCursor("fibonacci-channel.cur");
        /// <summary>
        ///     Andrews Pitchfork cursor
        /// </summary>
        private static readonly Cursor AndrewsPitchforkCursor = CreateCursor("andrews-pitchfork.cur");
        /// <summary>
        ///     Range selection cursor
        /// </summary>
        private static readonly Cursor SelectRange = CreateCursor("select-range.cur");
        /// <summary>
        ///     Zoom cursor
        /// </summary>
        private static readonly Cursor Zoom = CreateCursor("zoom.cur");
        /// <summary>
        ///     Size NWSE cursor
        /// </summary>
        private static readonly Cursor SizeNwse = Cursors.SizeNWSE;
        /// <summary>
        ///     Current cursor
        /// </summary>
        private CursorType _currentCursor;
        /// <summary>
        ///     Parent view
        /// </summary>
        private readonly IChartView _view;
        /// <summary>
        ///     Tooltip control
        /// </summary>
        private readonly ToolTip _tooltip;
        #endregion

        /// <summary>
        ///     Services initializer
        /// </summary>
        public static void Init()
        {
        }
        #region Service implementation

        /// <summary>
        ///     Set mouse cursor for chart view
        /// </summary>
        public void SetCursor(CursorType type)
        {
            // Only the last type set through this method is tracked. A cursor changed on the view
            // by other code goes unnoticed here, and requesting the cached type again will not
            // restore it.
            if (type == _currentCursor)
            {
                return;
            }

            _currentCursor = type;
            _view.Cursor = GetCursor(type);
        }
        /// <summary>
        ///     Set tooltip
        /// </summary>
        public void SetTooltip(string text)
        {
            // Null or empty text closes the tooltip but keeps its old content, which the
            // comparison below still uses next time.
            if (string.IsNullOrEmpty(text))
            {
                _tooltip.IsOpen = false;
                return;
            }

            // For the same text, the tooltip is only made sure to be open, without resetting it.
            if (Equals(_tooltip.Content, text))
            {
                _tooltip.IsOpen = true;
                return;
            }

            // Closing before swapping the content and then reopening makes the tooltip show the
            // new text as a freshly opened popup.
            _tooltip.IsOpen = false;
            _tooltip.Content = text;
            _tooltip.IsOpen = true;
        }
        #endregion
        #region Helper methods

        /// <summary>
        ///     Create <see cref="Cursor"/> from *.cur file
        /// </summary>
        private static Cursor CreateCursor(string name)
        {
            // Static initializers run in declaration order, so CursorsLocation must stay declared
            // above the cursor fields that call this method. A missing or unreadable .cur file
            // throws during type initialization, which surfaces as a TypeInitializationException
            // on first use of the class.
            return new Cursor(Path.Combine(CursorsLocation, name));
        }
        /// <summary>
        ///     Get <see cref="Cursor"/>
        /// </summary>
        private static Cursor GetCursor(CursorType type)
        {
            // Each listed type maps to its preloaded cursor. SizeNWSE uses the system
            // diagonal-resize cursor, and Default or any type not listed gets the standard arrow.
            switch (type)
            {
                case CursorType.Target:
                    return TargetCursor;
                case CursorType.CrossHair:
                    return CrossHairCursor;
                case CursorType.Drag:
                    return HandCursor;
                case CursorType.Pointer:
                    return PointerCursor;
                case CursorType.HorizontalLine:
                    return HorizontalLineCursor;
                case CursorType.VerticalLine:
                    return VerticalLineCursor;
                case CursorType.Pencil:
                    return PencilCursor;
                case CursorType.Triangle:
                    return TriangleCursor;
                case CursorType.Parallelogram:
                    return ParallelogramCursor;
                case CursorType.Ellipse:
                    return EllipseCursor;
                case CursorType.Rotate:
                    return RotateCursor;
                case CursorType.FibonacciRetracement:
                    return FibonacciRetracementCursor;
                case CursorType.FibonacciExpansion:
                    return FibonacciExpansionCursor;
                case CursorType.FibonacciTimeExtension:
                    return FibonacciTimeExtensionCursor;
                case CursorType.FibonacciChannel:
                    return FibonacciChannelCursor;
                case CursorType.AndrewsPitchfork:
                    return AndrewsPitchforkCursor;
                case CursorType.SelectRange:
                    return SelectRange;
                case CursorType.Zoom:
                    return Zoom;
                case CursorType.SizeNWSE:
                    return SizeNwse;
                default:
                    return Cursors.Arrow;
            }
        }
        #endregion
    }
}
