/*
 * Zooms the chart from a mouse selection or by fixed steps, and keeps an undo stack of earlier
 * zoom states. A rectangle selection changes both axes, moves the bar index to the selection's
 * right edge and turns off Y auto-sizing; a Y-range selection spans the frame's full width, so
 * only the Y zoom and centre offset change. Rectangle zooms and step zooms push a ZoomHistoryItem
 * before changing anything, and UndoZoom restores the newest one. Selection state lives in
 * SelectionServiceBase, so SetStart and SetEnd must come before Zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class ZoomService : SelectionServiceBase, IZoomService
    {
        /// <summary>
        /// Newest state on top; Y-range zooms are never pushed.
        /// </summary>
        private readonly Stack<ZoomHistoryItem> _zoomHistory;
        private readonly IViewSizeProvider _viewSizeService;
        private readonly IModelTracker _modelTracker;
        private readonly IXTransformationService _xTransformationService;
        private readonly IDisplaySettingsService _displaySettingsService;

        public ZoomService(IDrawRequestor drawRequestor, IViewSizeProvider viewSizeService, IModelTracker modelTracker, IXTransformationService xTransformationService, IDisplaySettingsService displaySettingsService)
            : base(drawRequestor)
        {
            if (viewSizeService == null)
            {
                throw new ArgumentNullException("viewSizeService");
            }
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }
            if (xTransformationService == null)
            {
                throw new ArgumentNullException("xTransformationService");
            }
            if (displaySettingsService == null)
            {
                throw new ArgumentNullException("displaySettingsService");
            }
            _viewSizeService = viewSizeService;
            _modelTracker = modelTracker;
            _xTransformationService = xTransformationService;
            _displaySettingsService = displaySettingsService;
            _zoomHistory = new Stack<ZoomHistoryItem>();
        }

        public void SetStart(Guid frameId, double y)
        {
            // A Y-range selection starts at x 0; SetEnd puts its end at the frame's full width.
            SetStart(frameId, SelectionType.YRange, new Point(0, y));
        }

        public void SetEnd(double y)
        {
            // Finds the frame of the current selection to get its chart area width.
            var chartArea = _viewSizeService.GetChildChartSize(_modelTracker.Model.Frames.FirstOrDefault(e => e.Id == Selection.FrameId));
            base.SetEnd(new Point(chartArea.Width, y));
        }

        public void SetStart(Guid frameId, Point start)
        {
            SetStart(frameId, SelectionType.Rectangle, start);
        }

        public bool CanZoom(Guid frameId)
        {
            if (HasSelection(frameId))
            {
                // Coordinates are truncated to whole pixels, so a drag under one pixel on either
                // axis cannot zoom; this also keeps the ratio divisors in Zoom away from zero when
                // CanZoom is checked first.
                return (int)Selection.Start.X != (int)Selection.End.X && (int)Selection.Start.Y != (int)Selection.End.Y;
            }
            return false;
        }

        public void Zoom()
        {
            // Y-range zooms address the selected frame; rectangle zooms pass Guid.Empty to the Y
            // zoom and offset settings.
            var gridType = Selection.FrameId;
            if (Selection.Type != SelectionType.YRange)
            {
                gridType = Guid.Empty;
                // History is pushed before any setting changes, so undo returns to the state
                // before this zoom.
                UpdateZoomHistory();
                _modelTracker.Model.IsAutoSizeYAxis = false;
            }
            var chartArea = _viewSizeService.GetChildChartSize(_modelTracker.Model.Frames.FirstOrDefault(e => e.Id == Selection.FrameId));

            var centerY = _displaySettingsService.GetCenterOffsetY(Selection.FrameId, true);
            // Selection centre in screen Y, used to bring that point to the middle of the frame.
            var newCenterY = (decimal) (Selection.Start.Y + Selection.End.Y)/2;
            // An 800-pixel wide area and a 200-pixel wide selection give ratio 4, so the X zoom is
            // multiplied by 4; a Y-range selection spans the full width, giving ratio 1.
            var ratioX = (decimal) (chartArea.Width/Math.Abs(Selection.Start.X - Selection.End.X));
            var ratioY = Convert.ToDecimal(chartArea.Height/Math.Abs(Selection.Start.Y - Selection.End.Y));

            decimal currentZoomX = _displaySettingsService.GetZoomX();
            decimal currentZoomY = _displaySettingsService.GetZoomY(gridType);
            decimal zoomX = ratioX*currentZoomX;
            decimal zoomY = ratioY*currentZoomY;
            _displaySettingsService.SetZoomX(zoomX);
            _displaySettingsService.SetZoomY(zoomY, gridType);
            // If the display settings stored a different zoom than requested, ratioY is taken from
            // the stored value so the offset matches it; current 2, requested 8 and stored 5 give
            // ratioY 2.5.
            if (zoomY != _displaySettingsService.GetZoomY(gridType))
            {
                ratioY = _displaySettingsService.GetZoomY(gridType) / currentZoomY;
            }
            if (Selection.Type != SelectionType.YRange)
            {
                // The bar under the right edge of the selection becomes the new bar index,
                // whichever way the drag went.
                var currentPosition = _xTransformationService.GetIndexByScreenX((int) (Math.Max(Selection.Start.X, Selection.End.X)));
                _modelTracker.Model.BarIndex = currentPosition;
            }
            // Scales the old offset and adds the selection centre's distance from the frame
            // middle; offset 0, height 400, a selection from 100 to 200 and ratio 4 give (150 -
            // 200) * 4 = -200.
            _displaySettingsService.SetCenterOffsetY(centerY*ratioY + (newCenterY - (decimal)chartArea.Height/2)*ratioY, gridType);
        }

        public void UndoZoom()
        {
            // An empty history makes undo a no-op.
            if (_zoomHistory.Count == 0)
            {
                return;
            }
            var item = _zoomHistory.Pop();
            // Restores through the overloads without a frame id, the same ones ZoomHistoryItem
            // read from.
            _displaySettingsService.SetZoomX(item.ZoomX);
            _displaySettingsService.SetZoomY(item.ZoomY);
            _modelTracker.Model.BarIndex = item.BarIndex;
            _displaySettingsService.SetCenterOffsetY(item.CenterOffsetY);
            _modelTracker.Model.IsAutoSizeYAxis = item.IsAutoSizeYAxis;
        }

        public void ZoomXIn(bool isScaleOneToOne)
        {
            // Each step pushes history first; zooming in multiplies by Chart.StepZoomX and zooming
            // out divides by it.
            UpdateZoomHistory();
            decimal currentZoomX = _displaySettingsService.GetZoomX();
            currentZoomX *= Chart.StepZoomX;
            _displaySettingsService.SetZoomX(currentZoomX);
            // With one-to-one scaling the Y zoom moves by its own step as well.
            if (isScaleOneToOne)
            {
                decimal currentZoomY = _displaySettingsService.GetZoomY();
                currentZoomY *= Chart.StepZoomY;
                _displaySettingsService.SetZoomY(currentZoomY);
            }
        }

        public void ZoomYIn(bool isScaleOneToOne)
        {
            UpdateZoomHistory();
            decimal currentZoomY = _displaySettingsService.GetZoomY();
            currentZoomY *= Chart.StepZoomY;
            _displaySettingsService.SetZoomY(currentZoomY);
            if (isScaleOneToOne)
            {
                decimal currentZoomX = _displaySettingsService.GetZoomX();
                currentZoomX *= Chart.StepZoomX;
                _displaySettingsService.SetZoomX(currentZoomX);
            }
        }

        public void ZoomXOut(bool isScaleOneToOne)
        {
            UpdateZoomHistory();
            decimal currentZoomX = _displaySettingsService.GetZoomX();
            currentZoomX /= Chart.StepZoomX;
            _displaySettingsService.SetZoomX(currentZoomX);
            if (isScaleOneToOne)
            {
                decimal currentZoomY = _displaySettingsService.GetZoomY();
                currentZoomY /= Chart.StepZoomY;
                _displaySettingsService.SetZoomY(currentZoomY);
            }
        }

        public void ZoomYOut(bool isScaleOneToOne)
        {
            UpdateZoomHistory();
            decimal currentZoomY = _displaySettingsService.GetZoomY();
            currentZoomY /= Chart.StepZoomY;
            _displaySettingsService.SetZoomY(currentZoomY);
            if (isScaleOneToOne)
            {
                decimal currentZoomX = _displaySettingsService.GetZoomX();
                currentZoomX /= Chart.StepZoomX;
                _displaySettingsService.SetZoomX(currentZoomX);
            }
        }

        public void ZoomY(Guid frameId, decimal startY, decimal endY)
        {
            // Builds a Y-range selection, applies it and clears it, so no selection is left
            // behind.
            SetStart(frameId, (double)startY);
            SetEnd((double)endY);
            Zoom();
            Clear();
        }

        private void UpdateZoomHistory()
        {
            _zoomHistory.Push(new ZoomHistoryItem(_modelTracker.Model, _displaySettingsService));
        }
    }

    /// <summary>
    /// Snapshot of X and Y zoom, bar index, Y centre offset and the auto-size flag, taken when the
    /// item is created.
    /// </summary>
    public class ZoomHistoryItem
    {
        public decimal ZoomX { get; private set; }
        public decimal ZoomY { get; private set; }
        public int BarIndex { get; private set; }
        public decimal CenterOffsetY { get; private set; }
        public bool IsAutoSizeYAxis { get; private set; }

        public ZoomHistoryItem(IInstrumentChartViewModel model, IDisplaySettingsService displaySettingsService)
        {
            ZoomX = displaySettingsService.GetZoomX();
            // Read through the overloads without a frame id.
            ZoomY = displaySettingsService.GetZoomY();
            BarIndex = model.BarIndex;
            CenterOffsetY = displaySettingsService.GetCenterOffsetY();
            IsAutoSizeYAxis = model.IsAutoSizeYAxis;
        }
    }
}
