/*
 * Tracks a press on chart object parts and decides on release whether it was a drag or a click.
 * Whoever enters this state sets StartPoint, which also resets PrevPoint, and DraggedParts, which
 * also derives the distinct owning objects. Each mouse move fills a move visitor with the pointer
 * position, the delta since the last move and the affected parts, sends it to every owner and
 * requests a redraw. A left button up or right button down ends the state: a click visitor runs if
 * the pointer counts as unmoved, otherwise a move-completed visitor, then a redraw and a return to
 * the default handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.EventHandlers.Crosshair;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ChartObjects.Visitors;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Charts.EventHandlers.DefaultStates
{
    public class DragOrClickObjectState : CrossHairEventHandler
    {
        private readonly IEventHandlerHolder _holder;
        private readonly IDrawRequestor _drawRequestor;
        private readonly ILogger _logger;
        private readonly IEventHandlerService _eventHandlerService;
        private readonly Func<MoveVisitor> _getMoveVisitor;
        private readonly Func<MoveCompletedVisitor> _getMoveCompletedVisitor;
        private readonly Func<ClickVisitor> _getClickVisitor;

        /// <summary>
        /// Last processed pointer position; every delta sent to the move visitor is measured from
        /// it.
        /// </summary>
        private Point PrevPoint { get; set; }
        
        private Point _startPoint;
        /// <summary>
        /// Setting the start also resets PrevPoint, so the first move's delta is measured from the
        /// press point.
        /// </summary>
        public Point StartPoint { 
        
            get
            {
                return _startPoint;
            }
            set
            {
                _startPoint = value;
                PrevPoint = value;
            }
        }

        /// <summary>
        /// Starts as an empty array, but DraggedObjects is only filled when DraggedParts is set, so
        /// DraggedParts should be assigned before any mouse event reaches this state.
        /// </summary>
        private IChartObjectPart[] _draggedObjects = new IChartObjectPart[0];

        public IChartObjectPart[] DraggedParts
        {
            get
            {
                return _draggedObjects;
            }
            set
            {
                if (value==null)
                {
                    throw new ArgumentNullException("value");
                }
                _draggedObjects = value;
                // Several parts can belong to one object; Distinct makes each owner receive the
                // visitor once per event even when two of its parts are dragged.
                DraggedObjects = value.Select(p => p.Owner).Distinct().ToArray();
            }
        }

        private IChartObject[] DraggedObjects { get; set; }
        public DragOrClickObjectState(IModelTracker modelTracker, IDrawRequestor drawRequestor, IEventAggregator eventAggregator, IEventHandlerHolder holder, ISelectionService selectionService, ICrossHairService crossHairService, IDisplaySettingsService displaySettingsService, IChartObjectService chartObjectService, IFrameHolder frameHolder, IFrameService frameService, ILogger logger, IEventHandlerService eventHandlerService, [NotNull] Func<CrossHairLabelHandler> getCrossHairLabelHandler, [NotNull] Func<CrossHairSelectionHandler> getCrossHairSelectionHandler, Func<MoveVisitor> getMoveVisitor, Func<MoveCompletedVisitor> getMoveCompletedVisitor, Func<ClickVisitor> getClickVisitor, Func<DragOrClickObjectState> getDragOrClickObjectState, Func<ClickedPartsVisitor> getClickedPartsVisitor)
            : base(modelTracker, drawRequestor, eventAggregator, holder, selectionService, crossHairService, displaySettingsService, chartObjectService, frameHolder, frameService, getCrossHairLabelHandler, getCrossHairSelectionHandler, getDragOrClickObjectState, getClickedPartsVisitor)
        {
            if (holder == null)
            {
                throw new ArgumentNullException("holder");
            }
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            if (eventHandlerService == null)
            {
                throw new ArgumentNullException("eventHandlerService");
            }
            _holder = holder;
            _drawRequestor = drawRequestor;
            _logger = logger;
            _eventHandlerService = eventHandlerService;
            _getMoveVisitor = getMoveVisitor;
            _getMoveCompletedVisitor = getMoveCompletedVisitor;
            _getClickVisitor = getClickVisitor;
        }

        public override void OnMouseMove(Guid frameId, MouseEventArgs e)
        {
            base.OnMouseMove(frameId, e);
            var point = ToPoint(e);
            // The visitor is fetched from the factory on every move and filled anew; moving from
            // (10,20) to (13,18) gives DeltaX 3 and DeltaY -2.
            var visitor = _getMoveVisitor();
            visitor.X = point.X;
            visitor.Y = point.Y;
            visitor.DeltaX = point.X - PrevPoint.X;
            visitor.DeltaY = point.Y - PrevPoint.Y;
            visitor.AffectedParts = DraggedParts;
            // Each owner goes through MouseMove, so one failing object is logged and skipped while
            // the others still move.
            DraggedObjects.ForEach(p => MouseMove(p, visitor));
            PrevPoint = point;
            _drawRequestor.Redraw();
        }

        /// <summary>
        /// Wraps Accept so an exception from one object's move is logged with the object and the
        /// error instead of ending the drag.
        /// </summary>
        private void MouseMove(IChartObject chartObject, MoveVisitor visitor)
        {
            try
            {
                chartObject.Accept(visitor);
            }
            catch (Exception e)
            {
                _logger.Error("Fail move object {0} \n {1}",chartObject,e);
            }
        }

        public override void OnMouseLeftButtonUp(Guid frameId, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(frameId, e);
            EndDrag(e);
        }

        public override void OnMouseRightButtonDown(Guid frameId, MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(frameId, e);
            EndDrag(e);
        }

        /// <summary>
        /// A second left press abandons the state directly to the default handler without running a
        /// click or move-completed visitor and without calling the base handler.
        /// </summary>
        public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
        {
            _eventHandlerService.SetDefault();
        }

        private void EndDrag(MouseButtonEventArgs e)
        {
            // Counts as a click when the release lands on the press point or no move was processed
            // since the press. Press at (5,5), drag to (9,5), return to (5,5) and release: the
            // release equals StartPoint, so the click visitor runs even though the objects were
            // moved and moved back.
            if (StartPoint == ToPoint(e) || StartPoint == PrevPoint)
            {
                HandleClick();
            }
            else
            {
                HandleMoveCompleted();
            }
            _drawRequestor.Redraw();
            // The return to default comes after the redraw and runs whichever visitor was chosen.
            _eventHandlerService.SetDefault();
        }

        private void HandleMoveCompleted()
        {
            // These visitor calls are not wrapped, so an exception from an owner propagates out of
            // EndDrag before the redraw and the return to default.
            var visitor = _getMoveCompletedVisitor();
            visitor.AffectedParts = DraggedParts;
            DraggedObjects.ForEach(p => p.Accept(visitor));
        }

        private void HandleClick()
        {
            var visitor = _getClickVisitor();
            visitor.AffectedParts = DraggedParts;
            DraggedObjects.ForEach(p => p.Accept(visitor));
        }
    }
}
