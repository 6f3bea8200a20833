/*
 * Holds the chart's viewport state: the horizontal scroll offset and X zoom, the vertical offset
 * and Y zoom both chart-wide and per frame (keyed by Guid), and whether the Y axis auto-sizes or
 * stays fixed to a frozen min/max range. Setters first normalize or clamp the value. They then ask
 * the draw requestor for a redraw, publish YCentralOffsetChangedEvent, or publish
 * SurfaceMovedEvent, which carries the central item index, or do more than one of these. On read,
 * per-frame entries override the chart-wide values, and setting a chart-wide Y zoom or accepted Y
 * offset empties both per-frame dictionaries. RestoreState and FillState copy these values to and
 * from a state object.
 */
using System;
using IxneDor.Collections;
using GALVENO.UI.Core;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public class DisplaySettingsService : IDisplaySettingsService, IStateManagementService<IDisplaySettingsState>
    {
        /// <summary>
        /// Horizontal scroll in pixels; GetCentralItemIndex divides its negation by the item width,
        /// so more negative values mean a later central item.
        /// </summary>
        private decimal _centerOffsetX;
        private decimal _centerOffsetY;
        /// <summary>
        /// Both zooms are overwritten through the normalizing setters in the constructor, so these
        /// initializers only matter before that runs.
        /// </summary>
        private decimal _zoomY = Chart.DefaultZoomY;
        private decimal _zoomX = Chart.DefaultZoomX;
        private bool _isAutoSizeYAxis;
        /// <summary>
        /// Range used while auto-size is off; replaced by SetAutoSizeYAxis, or by MinMax.Empty
        /// through ResetMinMax.
        /// </summary>
        private MinMax _frozenMinMaxValue = new MinMax(0, 0);

        private readonly IEventAggregator _eventAggregator;
        private readonly IDrawRequestor _drawRequestor;
        private readonly IBarService _dataService;
        private readonly ITemplateService _templateService;

        /// <summary>
        /// Per-frame Y zoom overrides; GetZoomY(frameId) falls back to _zoomY when a frame has no
        /// entry.
        /// </summary>
        private SerializableDictionary<Guid, decimal> _yZooms;
        /// <summary>
        /// Per-frame Y offsets; a missing entry falls back to _centerOffsetY for the main frame and
        /// to 0 otherwise.
        /// </summary>
        private SerializableDictionary<Guid, decimal> _yCenterOffsets;
        #region IStateManagementService

        /// <summary>
        /// The dictionaries are assigned last because SetCenterOffsetY and SetZoomY with no frame
        /// id clear them, which would wipe restored entries if they were assigned first.
        /// </summary>
        public void RestoreState(IDisplaySettingsState state)
        {
            // While auto-size is on, which the constructor sets, this call returns without storing
            // the offset.
            this.SetCenterOffsetY(state.CenterOffsetY);
            if (state.ZoomX != 0)
            {
                this.SetZoomX(state.ZoomX);
            }

            // A zero zoom is treated as not stored, so the current zoom is kept.
            if (state.ZoomY != 0)
            {
                this.SetZoomY(state.ZoomY);
            }

            // The state's dictionary instance itself is kept, so later Clear calls here also empty
            // the state's copy.
            this._yZooms = state.YZooms ?? new SerializableDictionary<Guid, decimal>();
            this._yCenterOffsets = state.YCenterOffcets ?? new SerializableDictionary<Guid, decimal>();
        }

        public void FillState(IDisplaySettingsState state)
        {
            // Handed over by reference, so this state object keeps seeing later changes to these
            // dictionaries.
            state.YCenterOffcets = this._yCenterOffsets;
            state.YZooms = this._yZooms;
            state.ZoomX = this.GetZoomX();
            state.ZoomY = this.GetZoomY();
            state.FrozenMaxVisibleValue = this._frozenMinMaxValue.Max;
            state.FrozenMinVisibleValue = this._frozenMinMaxValue.Min;
            state.CenterOffsetY = this.GetCenterOffsetY();
        }
        #endregion


        /// <summary>
        /// templateService is not null-checked, unlike the other three arguments.
        /// </summary>
        public DisplaySettingsService(IEventAggregator eventAggregator, IDrawRequestor drawRequestor, IBarService dataService, ITemplateService templateService)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            if (dataService == null)
            {
                throw new ArgumentNullException("dataService");
            }
            // The dictionaries must exist before SetZoomY runs below, because that call clears
            // them.
            this._yZooms = new SerializableDictionary<Guid, decimal>();
            this._yCenterOffsets = new SerializableDictionary<Guid, decimal>();
            this._eventAggregator = eventAggregator;
            this._drawRequestor = drawRequestor;
            this._dataService = dataService;
            this._templateService = templateService;
            // With auto-size on, chart-wide Y offsets are ignored until SetAutoSizeYAxis turns it
            // off.
            this._isAutoSizeYAxis = true;
            // These calls already request a redraw and publish YCentralOffsetChangedEvent during
            // construction.
            this.SetZoomX(Chart.DefaultZoomX);
            this.SetZoomY(Chart.DefaultZoomY);
        }

        /// <summary>
        /// Only publishes the Y offset event with a null payload; no redraw is requested directly
        /// here.
        /// </summary>
        public void SetAutoSizeYAxis(bool value, MinMax frozenMinMax)
        {
            this._isAutoSizeYAxis = value;
            this._frozenMinMaxValue = frozenMinMax;
            this._eventAggregator.GetEvent<YCentralOffsetChangedEvent>().Publish(null);
        }

        public bool GetAutoSizeYAxis()
        {
            return this._isAutoSizeYAxis;
        }

        public MinMax GetFrozenMinMaxValue()
        {
            return this._frozenMinMaxValue;
        }

        public void SetCenterOffsetY(decimal centerOffsetY)
        {
            this.SetCenterOffsetY(centerOffsetY, Guid.Empty);
        }

        /// <summary>
        /// Guid.Empty selects the chart-wide offset, and any other id stores a per-frame entry,
        /// even while auto-size is on.
        /// </summary>
        public void SetCenterOffsetY(decimal centerOffsetY, Guid frameId)
        {
            if (Guid.Empty == frameId)
            {
                // The early return also skips the SurfaceMovedEvent below.
                if (this._isAutoSizeYAxis)
                    return;
                this._centerOffsetY = centerOffsetY;
                // Clearing both dictionaries makes every frame fall back to the chart-wide offset
                // and zoom.
                this._yCenterOffsets.Clear();
                this._yZooms.Clear();
            }
            else
            {
                // Adds the entry or overwrites an existing one for a repeated frame id.
                this._yCenterOffsets[frameId] = centerOffsetY;
            }

            // Only a notification is sent; no redraw is requested from this method.
            this.SendSurfaceMovedNotification();
        }

        public decimal GetCorrectCenterOffsetY()
        {
            return this.GetCorrectCenterOffsetY(Guid.Empty);
        }

        /// <summary>
        /// Returns 0 whenever auto-size is on, whatever is stored; otherwise it returns the
        /// chart-wide value or the per-frame lookup, which falls back to the chart-wide value
        /// because isMainFrame defaults to true.
        /// </summary>
        public decimal GetCorrectCenterOffsetY(Guid frameId)
        {
            if (this._isAutoSizeYAxis)
            {
                return 0.0m;
            }

            if (Guid.Empty == frameId)
            {
                return this._centerOffsetY;
            }

            return this.GetCenterOffsetY(frameId);
        }

        public decimal GetCenterOffsetY()
        {
            return this._centerOffsetY;
        }

        /// <summary>
        /// Does not look at the auto-size flag; GetCorrectCenterOffsetY adds that check.
        /// </summary>
        public decimal GetCenterOffsetY(Guid frameId, bool isMainFrame = true)
        {
            decimal offset;
            if (!this._yCenterOffsets.TryGetValue(frameId, out offset))
            {
                // Non-main frames without an entry start centred at 0 instead of inheriting the
                // chart-wide offset.
                offset = (isMainFrame) ? this.GetCenterOffsetY() : 0.0m;
            }

            return offset;
        }

        public void SetZoomY(decimal zoomY)
        {
            this.SetZoomY(zoomY, Guid.Empty);
        }

        /// <summary>
        /// Unlike the offset, a chart-wide zoom is applied and clears both dictionaries even while
        /// auto-size is on.
        /// </summary>
        public void SetZoomY(decimal zoomY, Guid frameId)
        {
            // Both branches pass the value through Chart.NormalizeZoomY before storing it.
            if (Guid.Empty == frameId)
            {
                this._zoomY = Chart.NormalizeZoomY(zoomY);
                this._yZooms.Clear();
                this._yCenterOffsets.Clear();
            }
            else
            {
                // Only this frame's zoom changes; other frames keep their entries or the fallback.
                this._yZooms[frameId] = Chart.NormalizeZoomY(zoomY); ;
            }

            this._eventAggregator.GetEvent<YCentralOffsetChangedEvent>().Publish(null);
            this.RequestRedrawAll();
        }

        public decimal GetZoomY()
        {
            return this._zoomY;
        }

        /// <summary>
        /// A frame with no entry uses the chart-wide zoom.
        /// </summary>
        public decimal GetZoomY(Guid frameId)
        {
            decimal zoom;
            if (!this._yZooms.TryGetValue(frameId, out zoom))
            {
                zoom = this.GetZoomY();
            }

            return zoom;
        }

        /// <summary>
        /// Only a lower bound is enforced, which keeps the central index at or below
        /// GetMaxCentralIndex; positive offsets pass unchanged and give a negative central index.
        /// </summary>
        public void SetCenterOffsetX(decimal centerOffsetX)
        {
            // Example: 109 as the maximum index and a width of 6 give a floor of -654, so a
            // request of -700 becomes -654.
            decimal maxOffset = (-this.GetMaxCentralIndex()) * this.GetItemWidth();
            if (centerOffsetX < maxOffset)
            {
                centerOffsetX = maxOffset;
            }

            this._centerOffsetX = centerOffsetX;
            this.RequestRedrawAll();
            this.SendSurfaceMovedNotification();
        }

        public decimal GetCenterOffsetX()
        {
            return this._centerOffsetX;
        }

        /// <summary>
        /// Bar count plus the template's right margin minus one, floored at 0; for example, 100
        /// bars and a margin of 10 give 109, and 0 bars with no margin give 0 rather than -1.
        /// </summary>
        public int GetMaxCentralIndex()
        {
            // Reads the current template on every call, so the template service must hold one by
            // then.
            return Math.Max(this._dataService.GetCount() + this._templateService.GetTemplate().AppearanceTemplates.Miscellaneous.RightMargin - 1, 0);
        }

        /// <summary>
        /// For a frame id, this writes explicit entries of 0 and the default zoom rather than
        /// removing the frame's entries.
        /// </summary>
        public void ResetZoomY(Guid frameId)
        {
            this.SetCenterOffsetY(0.0m, frameId);
            this.SetZoomY(Chart.DefaultZoomY, frameId);
        }

        /// <summary>
        /// No event is published and no redraw is requested, so listeners see the change on their
        /// next read.
        /// </summary>
        public void ResetMinMax()
        {
            this._frozenMinMaxValue = MinMax.Empty;
        }

        /// <summary>
        /// Moves the current offset by the index difference times the item width.
        /// </summary>
        public void SetPosition(int centralCandleIndex)
        {
            // Only the upper bound is clamped here; SetCenterOffsetX applies its own floor
            // afterwards.
            centralCandleIndex = Math.Min(centralCandleIndex, this.GetMaxCentralIndex());
            var diff = centralCandleIndex - this.GetCentralItemIndex();
            // Example: a width of 6 and an offset of -300 put the central index at 50; a target of
            // 60 gives a diff of 10 and a new offset of -360, which maps back to index 60.
            var offset = this.GetCenterOffsetX() - diff * this.GetItemWidth();
            this.SetCenterOffsetX(offset);
        }

        public void SetZoomX(decimal zoomX)
        {
            var zoom = Chart.NormalizeZoomX(zoomX);
            this._zoomX = zoom;

            this.RequestRedrawAll();
        }

        public decimal GetZoomX()
        {
            return this._zoomX;
        }

        public decimal GetItemWidth()
        {
            return Chart.BarWidth * (decimal)Screen.ScaleX;
        }

        /// <summary>
        /// The int cast truncates toward zero: an offset of -305 with a width of 6 gives 50.83,
        /// which becomes 50.
        /// </summary>
        private int GetCentralItemIndex()
        {
            // A positive offset yields a negative index, which ModelTracker's SurfaceMoved handler
            // ignores.
            return (int)(-this.GetCenterOffsetX() / this.GetItemWidth());
        }

        private void RequestRedrawAll()
        {
            this._drawRequestor.Redraw();
        }

        private void SendSurfaceMovedNotification()
        {
            // The payload is the central item index derived from the current X offset.
            this._eventAggregator.GetEvent<SurfaceMovedEvent>().Publish(this.GetCentralItemIndex());
        }
    }
}
