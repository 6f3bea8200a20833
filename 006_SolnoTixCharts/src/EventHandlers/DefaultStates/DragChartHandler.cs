/*
 * Pans the chart while the left button is held. Each mouse move shifts the horizontal center
 * offset by the pointer's X travel divided by the X zoom. Only in the default frame does it also
 * shift the vertical center offset, by the raw Y travel. PrevPoint must be set by whoever installs
 * this handler before the first move, since every delta is measured from it. On left button
 * release the cursor returns to default and the holder is given a new handler from the factory,
 * which ends the drag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers.DefaultStates
{
    public class DragChartHandler : EventHandlerBase
    {
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly ICursorService _cursorService;
        private readonly IEventHandlerHolder _holder;
        private readonly IFrameService _frameService;
        private readonly Func<ChartEventHandler> _getChartEventHandler;
        public Point PrevPoint { get; set; }

        public DragChartHandler(IDisplaySettingsService displaySettingsService, ICursorService cursorService, IEventHandlerHolder holder, IFrameService frameService, [NotNull] Func<ChartEventHandler> getChartEventHandler)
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

        public override void OnMouseMove(Guid frameId, MouseEventArgs e)
        {
            base.OnMouseMove(frameId, e);
            var point = ToPoint(e);
            // Dragging right lowers the offset: with offset 100, zoom 2 and a 10 pixel move to the
            // right, the new offset is 100 - 10 / 2 = 95.
            var value = _displaySettingsService.GetCenterOffsetX() - (decimal)(point.X - PrevPoint.X) / _displaySettingsService.GetZoomX();
            _displaySettingsService.SetCenterOffsetX(value);


            if (frameId == _frameService.GetDefault().Id)
            {
                // Unlike X, the Y travel is not divided by a zoom, so the vertical offset moves
                // one unit per pixel.
                value = _displaySettingsService.GetCorrectCenterOffsetY(frameId) - (decimal)(point.Y - PrevPoint.Y);
                _displaySettingsService.SetCenterOffsetY(value, frameId);
            }

            // Storing the point makes the next delta incremental instead of measured from where
            // the drag began.
            PrevPoint = point;
        }


        public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(frameId, e);
            _cursorService.SetCursor(SolnoTix.Charts.Enums.CursorType.Default);
            _holder.SetHandler(_getChartEventHandler());
        }
    }
}
