/*
 * Zooms a frame vertically while the user drags on its Y ruler. A left press records the pointer's
 * Y and starts zooming. Each move sends the Y change since the last step, together with the ruler
 * height, to the zoom service and then records the new Y. Release applies one last step and stops
 * zooming. Each step requests a redraw.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for yruler events.
    /// </summary>
    public class YRulerEventHandler : EventHandlerBase
    {
        private readonly IZoomService _zoomService;
        private readonly IDrawRequestor _drawRequestor;
        private readonly ISizeService _yRulerSizeService;

        /// <summary>
        /// Y of the last applied step; Zoom measures its delta from this value.
        /// </summary>
        internal double InitialValue;
        /// <summary>
        /// True only between a press and the next release; moves made without a prior press do
        /// nothing.
        /// </summary>
        internal bool ZoomStarted;


        /// <summary>
        /// Creates an instance of <see cref="YRulerEventHandler"/>. 
        /// </summary>
        public YRulerEventHandler(IZoomService zoomService, IDrawRequestor drawRequestor, IYRulerSizeService yRulerSizeService)
        {
            if (zoomService == null)
            {
                throw new ArgumentNullException("zoomService");
            }

            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }

            if (yRulerSizeService == null)
            {
                throw new ArgumentNullException("yRulerSizeService");
            }

            _zoomService = zoomService;
            _drawRequestor = drawRequestor;
            _yRulerSizeService = yRulerSizeService;
        }

        /// <summary>
        /// Called when mouse left button down.
        /// </summary>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            base.OnMouseLeftButtonDown(point, element);
            InitialValue = point.Y;
            ZoomStarted = true;
            _drawRequestor.Redraw();
        }

        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            if (ZoomStarted)
            {
                Zoom(point);
                // Resetting keeps steps incremental: a press at 300 followed by moves to 290 and
                // 280 gives two deltas of 10, not 10 and 20.
                InitialValue = point.Y;
                _drawRequestor.Redraw();
            }
        }

        /// <summary>
        /// Called when mouse left button up.
        /// </summary>
        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            if (ZoomStarted)
            {
                // If the release happens where the last move left the pointer, this final step has
                // a delta of 0.
                Zoom(point);
                _drawRequestor.Redraw();
            }
            ZoomStarted = false;
        }

        private void Zoom(Point point)
        {
            double endValue = point.Y;
            int height = _yRulerSizeService.GetHeight();
            // Screen Y grows downward, so moving up gives a positive delta: going from 300 to 280
            // yields 20. Both values are converted to decimal for ZoomY.
            double delta = InitialValue - endValue;
            _zoomService.ZoomY(FrameId, (decimal)delta, (decimal)height);
        }
    }
}
