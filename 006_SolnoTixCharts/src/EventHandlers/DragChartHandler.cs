/*
 * Pans the chart while the left button is held. Each mouse move shifts the horizontal center
 * offset by the pointer's X movement divided by the zoom. In the default frame it also shifts the
 * vertical offset by the raw Y movement. PreviousPoint must be set before the first move;
 * ChartEventHandler does this on press. Releasing the button restores the default cursor and puts
 * a ChartEventHandler back into the shared holder.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for drag chart events.
    /// </summary>
    public class DragChartHandler : EventHandlerBase, IDragChartHandler
    {
        /// <summary>
        /// Previous point.
        /// </summary>
        public Point PreviousPoint { get; set; }

        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly ICursorService _cursorService;
        private readonly IEventHandlerHolder _holder;
        private readonly IFrameService _frameService;
        private readonly Func<ChartEventHandler> _getChartEventHandler;

        /// <summary>
        /// Creates an instance of <see cref="DragChartHandler"/>. 
        /// </summary>
        public DragChartHandler(IDisplaySettingsService displaySettingsService, ICursorService cursorService, IEventHandlerHolder holder, IFrameService frameService, Func<ChartEventHandler> getChartEventHandler)
        {
            if (displaySettingsService == null)
            {
                throw new ArgumentNullException("displaySettingsService");
            }

            if (cursorService == null)
            {
                throw new ArgumentNullException("cursorService");
            }

            if (holder == null)
            {
                throw new ArgumentNullException("holder");
            }

            if (frameService == null)
            {
                throw new ArgumentNullException("frameService");
            }

            if (getChartEventHandler == null)
            {
                throw new ArgumentNullException("getChartEventHandler");
            }

            _displaySettingsService = displaySettingsService;
            _cursorService = cursorService;
            _holder = holder;
            _frameService = frameService;
            _getChartEventHandler = getChartEventHandler;
        }

        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            // Dividing by the X zoom turns pixels into offset units: with offset 500, zoom 2 and a
            // 40-pixel move to the right, x = 500 - 40/2 = 480. A zoom of 0 would make decimal
            // division throw DivideByZeroException.
            decimal x = _displaySettingsService.GetCenterOffsetX() - (decimal)(point.X - PreviousPoint.X) / _displaySettingsService.GetZoomX();
            _displaySettingsService.SetCenterOffsetX(x);

            // Only the default frame pans vertically; in other frames a drag moves the view along
            // X only.
            if (FrameId == _frameService.GetDefault().Id)
            {
                // The Y movement is not scaled by a zoom: dragging down by 10 pixels lowers the
                // corrected offset by 10.
                decimal y = _displaySettingsService.GetCorrectCenterOffsetY(FrameId) - (decimal)(point.Y - PreviousPoint.Y);
                _displaySettingsService.SetCenterOffsetY(y , FrameId);
            }

            // Keeping the last point makes each move relative to the previous one rather than to
            // the press point, so the offsets add up step by step.
            PreviousPoint = point;
        }

        /// <summary>
        /// Called when mouse left button up.
        /// </summary>
        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            _cursorService.SetCursor(CursorType.Default);
            // The factory supplies the handler that replaces this one in the holder once the
            // button is released.
            _holder.Handler = _getChartEventHandler();
        }
    }
}
