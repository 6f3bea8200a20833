/*
 * Base for handlers that act on existing chart objects and on the view. The mouse wheel pans or
 * zooms through the display settings service, and Delete removes the selected objects through the
 * tracked model. A right click without the left button updates the selection and publishes a
 * context-menu request. Subclasses use the hit-testing and drag helpers: a clicked-parts visitor
 * runs over this frame's objects, and a part counts as its owner object only when it is a body
 * part. Selection lives in each object's IsSelected flag, held by the chart object service, which
 * this class and its subclasses read and change.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using IxneDor.Collections;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.EventHandlers
{
    public abstract class ObjectInteractionHandler : EventHandlerBase
    {
        private readonly IModelTracker _modelTracker;
        protected readonly IDrawRequestor DrawRequestor;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly IFrameHolder _frameHolder;
        private readonly IFrameService _frameService;
        private readonly Func<IDragChartObjectsHandler> _getDragChartObjectsHandler;
        private readonly Func<IClickedPartsVisitor> _getClickedPartsVisitor;

        /// <summary>
        /// The model is fetched from the tracker on each access, so it follows whatever model the
        /// tracker currently holds.
        /// </summary>
        protected IInstrumentChartViewModel Model
        {
            get { return _modelTracker.Model; }
        }

        protected IChartObjectService ChartObjectService { get; }

        #region Zooming

        /// <summary>
        /// Each wheel unit scales zoom by 0.1 percent: a delta of 120 multiplies it by 1 + 0.001 ×
        /// 120 = 1.12, and a delta of -120 by 0.88.
        /// </summary>
        internal const decimal ZoomingStepFactor = 0.001m;
        internal const decimal OffsetStepFactor = 0.5m;

        #endregion

        protected IFrame Frame
        {
            get { return _frameHolder.Frame; }
        }

        /// <summary>
        /// Every argument except the two factory delegates is null-checked. The factories are
        /// stored as given and invoked later by CreateDragObjectState and GetPartByPoint.
        /// </summary>
        protected ObjectInteractionHandler(IModelTracker modelTracker, IDrawRequestor drawRequestor, IEventAggregator eventAggregator, IDisplaySettingsService displaySettingsService,
            IChartObjectService chartObjectService, IFrameHolder frameHolder, IFrameService frameService, Func<IDragChartObjectsHandler> getDragChartObjectsHandler, Func<IClickedPartsVisitor> getClickedPartsVisitor)
        {
            if (modelTracker == null)
                throw new ArgumentNullException("modelTracker");
            if (drawRequestor == null)
                throw new ArgumentNullException("drawRequestor");
            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");
            if (displaySettingsService == null)
                throw new ArgumentNullException("displaySettingsService");
            if (chartObjectService == null)
                throw new ArgumentNullException("chartObjectService");
            if (frameHolder == null)
                throw new ArgumentNullException("frameHolder");
            if (frameService == null)
                throw new ArgumentNullException("frameService");
            _modelTracker = modelTracker;
            DrawRequestor = drawRequestor;
            _eventAggregator = eventAggregator;
            _displaySettingsService = displaySettingsService;
            _frameHolder = frameHolder;
            _frameService = frameService;
            _getDragChartObjectsHandler = getDragChartObjectsHandler;
            _getClickedPartsVisitor = getClickedPartsVisitor;
            ChartObjectService = chartObjectService;
        }

        public override void OnMouseWheel(int delta)
        {
            base.OnMouseWheel(delta);
            // With neither modifier the wheel pans. With modifiers, Ctrl and Alt apply
            // independently, so holding both zooms X and also Y when in the default frame.
            if (!IsCtrlPressed & !IsAltPressed)
            {
                MoveChart(delta);
            }
            else
            {
                if (IsCtrlPressed)
                    UpdateZoomXLevel(delta);
                // Y zoom changes only when this handler's frame is the frame service's default
                // frame.
                if (IsAltPressed && _frameService.GetDefault().Id == FrameId)
                    UpdateZoomYLevel(delta);
            }
        }

        public override void OnKeyDown(Key key)
        {
            base.OnKeyDown(key);
            if (key == Key.Delete)
            {
                Model.DeleteSelectedObjects();
            }
        }

        public override void OnMouseRightButtonDown(Point point, MouseButtonState leftButton)
        {
            base.OnMouseRightButtonDown(point, leftButton);
            // The right click is ignored while the left button is pressed, so no menu opens during
            // a left-button drag.
            if (leftButton != MouseButtonState.Pressed)
            {
                RequestContextMenu(point);
            }
        }

        protected IEventHandler CreateDragObjectState(Point point, IChartObjectPart clickedPart)
        {
            // ToObject gives null for non-body parts, so clicking one leaves the selection
            // untouched but still starts a drag of that part alone.
            IChartObject @object = ToObject(clickedPart);
            if (@object != null)
            {
                if (!@object.IsSelected)
                {
                    // Clicking an unselected object first clears every selected object, with no
                    // frame filter. Clicking an already selected one keeps the whole group
                    // selected for the drag.
                    ChartObjectService.ForEach<IChartObject>(p => p.IsSelected, p => p.IsSelected = false);
                }

                @object.IsSelected = true;
            }

            var handler = _getDragChartObjectsHandler();

            // clickedPart must not be null here, because GetDraggedParts reads its Owner.
            handler.DraggedParts = GetDraggedParts(clickedPart);
            handler.StartPoint = point;

            return handler;
        }

        protected IChartObjectPart GetPartByPoint(Point point)
        {
            var visitor = _getClickedPartsVisitor();
            // The point is truncated to whole pixels for hit-testing; for example (10.7, 3.2)
            // becomes (10, 3).
            visitor.ClickPoint = new System.Drawing.Point((int) point.X, (int) point.Y);
            // Only objects in this handler's frame are visited; the visitor alone decides which
            // hit part ends up in AffectedPart.
            ChartObjectService.ForEach(FrameId, visitor);

            return visitor.AffectedPart;
        }

        protected IChartObject GetObjectByPoint(Point point)
        {
            IChartObjectPart part = GetPartByPoint(point);

            if (part != null)
                return ToObject(part);
            return null;
        }

        private void RequestContextMenu(Point point)
        {
            IChartObject clickedObject = GetObjectByPoint(point);
            // Selection is updated and redrawn before the event is published. clickedObject is
            // null for a click on empty space or on a non-body part.
            UpdateSelection(clickedObject);
            DrawRequestor.Redraw();
            _eventAggregator.GetEvent<ContextMenuRequestedEvent>()
                .Publish(new ContextMenuRequestedEventArgs(point, Frame, clickedObject));
        }

        /// <summary>
        /// On empty space everything selected is deselected. On an already selected object the
        /// group is kept. Otherwise the clicked object becomes the only selection, across all
        /// frames.
        /// </summary>
        private void UpdateSelection(IChartObject clickedObject)
        {
            var selectedObjects = ChartObjectService.FindAll<IChartObject>(p => p.IsSelected);

            if (clickedObject == null)
            {
                selectedObjects.ForEach(p => p.IsSelected = false);
                return;
            }
            if (selectedObjects.Any(p => p == clickedObject))
                return;

            selectedObjects.ForEach(p => p.IsSelected = false);
            clickedObject.IsSelected = true;
        }

        /// <summary>
        /// A balloon part or a non-body part is dragged alone. A body part drags the body parts of
        /// every selected ChartObjectBase in this frame, which includes the clicked owner because
        /// CreateDragObjectState has just selected it.
        /// </summary>
        private IChartObjectPart[] GetDraggedParts(IChartObjectPart clickedPart)
        {
            if (clickedPart.Owner is BalloonObject)
                return new[] {clickedPart};

            if (!clickedPart.IsBodyPart)
                return new[] {clickedPart};

            return ChartObjectService
                .FindAll<ChartObjectBase>(p => p.IsSelected && p.FrameId == FrameId)
                .Select(item => item.BodyPart)
                .ToArray();
        }

        protected static IChartObject ToObject(IChartObjectPart part)
        {
            // A null part and a non-body part both map to null, so callers treat a click on a
            // non-body part like a click on empty space.
            if (part == null || !part.IsBodyPart)
                return null;
            return part.Owner;
        }

        private void MoveChart(int delta)
        {
            // Example: a delta of 120 at zoom X 2 lowers the center offset by 0.5 × 120 / 2 = 30.
            // Dividing by zoom makes each step smaller in offset units as zoom grows.
            _displaySettingsService.SetCenterOffsetX(
                _displaySettingsService.GetCenterOffsetX() - (OffsetStepFactor*delta)/_displaySettingsService.GetZoomX());
        }

        private void UpdateZoomXLevel(int delta)
        {
            // Zoom is scaled from its current value, so steps compound: two +120 steps give about
            // 1.12 × 1.12 ≈ 1.254.
            _displaySettingsService.SetZoomX(_displaySettingsService.GetZoomX()*(1 + ZoomingStepFactor*delta));
        }

        private void UpdateZoomYLevel(int delta)
        {
            _displaySettingsService.SetZoomY(_displaySettingsService.GetZoomY()*(1 + ZoomingStepFactor*delta));
        }
    }
}
