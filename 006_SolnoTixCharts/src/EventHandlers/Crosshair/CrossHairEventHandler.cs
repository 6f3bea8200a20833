/*
 * Default crosshair-mode handler that turns a left press into a follow-up handler and installs it
 * in the event handler holder. Ctrl starts a rectangle selection, and Alt over a chart object part
 * starts a drag. Otherwise a label handler takes over, with the press point recorded. Mouse moves
 * show the crosshair at the cursor for this frame, and leaving hides it and clears its position.
 * The label and selection handlers hand control back to a new CrossHairEventHandler from their own
 * factories, so the three classes take turns in the holder.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.EventHandlers.Crosshair
{
    public class CrossHairEventHandler : ObjectInteractionHandler
    {
        private readonly IEventHandlerHolder _holder;
        private readonly ISelectionService _selectionService;
        private readonly ICrossHairService _crossHairService;
        private readonly Func<CrossHairLabelHandler> _getCrossHairLabelHandler;
        private readonly Func<CrossHairSelectionHandler> _getCrossHairSelectionHandler;

        public CrossHairEventHandler(IModelTracker modelTracker, IDrawRequestor drawRequestor, IEventAggregator eventAggregator,
            IEventHandlerHolder holder, ISelectionService selectionService,
            ICrossHairService crossHairService, IDisplaySettingsService displaySettingsService,
            IChartObjectService chartObjectService, IFrameHolder frameHolder, IFrameService frameService,
            Func<CrossHairLabelHandler> getCrossHairLabelHandler,
            Func<CrossHairSelectionHandler> getCrossHairSelectionHandler,
            Func<IDragChartObjectsHandler> getDragChartObjectsHandler,
            Func<IClickedPartsVisitor> getClickedPartsVisitor)
            :base(modelTracker, drawRequestor, eventAggregator, displaySettingsService, chartObjectService, frameHolder, frameService, getDragChartObjectsHandler, getClickedPartsVisitor)
        {
            _holder = holder;
            _selectionService = selectionService;
            _crossHairService = crossHairService;
            _getCrossHairLabelHandler = getCrossHairLabelHandler;
            _getCrossHairSelectionHandler = getCrossHairSelectionHandler;
        }

        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            // The base chain ends in EventHandlerBase, which passes the element to mouse capture
            // before the next handler is chosen.
            base.OnMouseLeftButtonDown(point, element);
            IEventHandler currentHandler;
            // The part under the point is looked up on every press, though only the Alt branch
            // uses it.
            var part = GetPartByPoint(point);
            // Ctrl takes precedence: with Ctrl and Alt both held, a selection starts even over an
            // object part.
            if (IsCtrlPressed)
            {
                currentHandler = CreateSelectionHandler(point);
            }
            else if (part != null && IsAltPressed)
            {
                currentHandler = CreateDragObjectState(point, part);
            }
            else
            {
                currentHandler = CreateLabelHandler(point);
            }
            // Replacing the holder's handler passes the following mouse events to the chosen
            // handler until that handler sets the holder back.
            _holder.Handler = currentHandler;
        }

        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            // Visibility is switched on during every move, so the crosshair comes back after
            // OnMouseLeave hid it.
            _crossHairService.IsVisible = true;
            _crossHairService.SetPosition(FrameId, point);
        }

        public override void OnMouseLeave()
        {
            base.OnMouseLeave();
            _crossHairService.IsVisible = false;
            // Passing a null position together with IsVisible false clears the crosshair for this
            // frame.
            _crossHairService.SetPosition(FrameId, null);
        }

        private IEventHandler CreateLabelHandler(Point point)
        {
            // The press point is stored as the key-down position, which CrossHairLabelHandler
            // clears with ResetKeyDown on release.
            _crossHairService.SetKeyDownPosition(FrameId, point);
            return _getCrossHairLabelHandler();
        }

        private IEventHandler CreateSelectionHandler(Point point)
        {
            // The object under the press point is marked selected at once. On release,
            // SelectionHandler resets this frame's selection to what the rectangle covers.
            var @object = GetObjectByPoint(point);
            if (@object != null)
                @object.IsSelected = true;
            // The rectangle starts at the press point, and the selection handler moves its end on
            // every mouse move.
            _selectionService.SetStart(FrameId, SelectionType.Rectangle, point);
            return _getCrossHairSelectionHandler();
        }
    }
}
