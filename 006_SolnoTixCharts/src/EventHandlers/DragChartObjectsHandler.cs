/*
 * Drags the chart object parts chosen on press and, on release, decides whether the gesture was a
 * click or a move. Callers set DraggedParts, which also derives the distinct owning objects, and
 * StartPoint, which also resets PreviousPoint. Each mouse move sends a move visitor carrying the
 * pointer delta to every owning object and redraws. A left release or a right press ends the drag:
 * a click visitor runs if the pointer ended where it started, otherwise a move-completed visitor.
 * After that the default handler is restored through the event handler service.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Interfaces;
using IxneDor.Collections;
using IxneDor.Logging;
using Prism.Events;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for drag chart object events.
    /// </summary>
    public class DragChartObjectsHandler : ObjectInteractionHandler, IDragChartObjectsHandler
    {
        /// <summary>
        /// Position of the last processed move, from which each move delta is measured; it is set
        /// along with StartPoint.
        /// </summary>
        internal Point PreviousPoint { get; set; }

        /// <summary>
        /// Start point.
        /// </summary>
        public Point StartPoint
        {
            get
            {
                return _startPoint;
            }

            set
            {
                _startPoint = value;
                // Resetting PreviousPoint here makes the first move delta relative to the start
                // point, so StartPoint must be assigned before any move arrives.
                PreviousPoint = value;
            }
        }

        /// <summary>
        /// This is dragging chart objects.
        /// </summary>
        public IChartObjectPart[] DraggedParts
        {
            get
            {
                return _draggedObjects;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _draggedObjects = value;
                // Several parts can share one owner; Distinct keeps one entry per object, so each
                // object gets the visitor once per move while the visitor still sees every dragged
                // part through AffectedParts.
                DraggedObjects = value.Select(p => p.Owner).Distinct().ToArray();
            }
        }

        private IChartObject[] DraggedObjects { get; set; }

        private readonly IDrawRequestor _drawRequestor;
        private readonly ILogger _logger;
        private readonly IEventHandlerService _eventHandlerService;
        private readonly Func<IMoveVisitor> _getMoveVisitor;
        private readonly Func<IMoveCompletedVisitor> _getMoveCompletedVisitor;
        private readonly Func<IClickVisitor> _getClickVisitor;
        private Point _startPoint;

        /// <summary>
        /// Starts as an empty array rather than null, so moves or a release before any assignment
        /// run the visitors over nothing.
        /// </summary>
        private IChartObjectPart[] _draggedObjects = new IChartObjectPart[0];

        /// <summary>
        /// Creates an instance of <see cref="DragChartObjectsHandler"/>.
        /// </summary>
        public DragChartObjectsHandler(
            IModelTracker modelTracker, 
            IDrawRequestor drawRequestor,
            IEventAggregator eventAggregator,
            IDisplaySettingsService displaySettingsService,
            IChartObjectService chartObjectService,
            IFrameHolder frameHolder,
            IFrameService frameService,
            ILogger logger,
            IEventHandlerService eventHandlerService,
            Func<IMoveVisitor> getMoveVisitor,
            Func<IMoveCompletedVisitor> getMoveCompletedVisitor,
            Func<IClickVisitor> getClickVisitor,
            Func<IDragChartObjectsHandler> getDragChartObjectsHandler,
            Func<IClickedPartsVisitor> getClickedPartsVisitor)
            : base(modelTracker, drawRequestor, eventAggregator, displaySettingsService, chartObjectService, frameHolder, frameService, getDragChartObjectsHandler, getClickedPartsVisitor)
        {
            _drawRequestor = drawRequestor;
            _logger = logger;
            _eventHandlerService = eventHandlerService;
            _getMoveVisitor = getMoveVisitor;
            _getMoveCompletedVisitor = getMoveCompletedVisitor;
            _getClickVisitor = getClickVisitor;
            // Initialised empty to match the empty parts array, so no null check is needed before
            // ForEach.
            DraggedObjects = new IChartObject[0];
        }
        
        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            IMoveVisitor visitor = _getMoveVisitor();
            visitor.Point = point;
            // Deltas are per step: a move from (100,50) to (104,47) gives DeltaX 4 and DeltaY -3.
            visitor.DeltaX = point.X - PreviousPoint.X;
            visitor.DeltaY = point.Y - PreviousPoint.Y;
            visitor.AffectedParts = DraggedParts;

            // Each object is moved inside its own try block, so an exception from one object is
            // logged and the remaining objects still move.
            DraggedObjects.ForEach(p => MouseMove(p, visitor));

            PreviousPoint = point;
            _drawRequestor.Redraw();
        }

        /// <summary>
        /// Called when mouse left button up.
        /// </summary>
        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            EndDrag(point);            
        }

        /// <summary>
        /// Called when mouse right button down.
        /// </summary>
        public override void OnMouseRightButtonDown(Point point, MouseButtonState leftButton)
        {
            base.OnMouseRightButtonDown(point, leftButton);
            EndDrag(point);            
        }

        /// <summary>
        /// Called when mouse left button down.
        /// </summary>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            // A further left press during the drag switches to the default handler without running
            // the click or move-completed visitors and without calling the base method.
            _eventHandlerService.SetDefault();
        }
      
        private void MouseMove(IChartObject chartObject, IMoveVisitor visitor)
        {
            try
            {
                chartObject.Accept(visitor);                    
            }
            catch (Exception exception)
            {
                _logger.Error("Fail move object {0} \n {1}", chartObject, exception);
            }      
        }

        private void EndDrag(Point point)
        {
            // The gesture counts as a click if the release point equals StartPoint, or if
            // PreviousPoint still equals StartPoint or was brought back to it by the last move.
            // The comparison is exact, so a one-pixel shift counts as a move.
            if (StartPoint == point || StartPoint == PreviousPoint)
            {
                HandleClick();
            }
            else
            {
                HandleMoveCompleted();                
            }

            _drawRequestor.Redraw();
            // Runs whichever branch was taken, so every release or right press ends with a redraw
            // and the default handler.
            _eventHandlerService.SetDefault();
        }

        private void HandleMoveCompleted()
        {
            IMoveCompletedVisitor visitor = _getMoveCompletedVisitor();
            visitor.AffectedParts = DraggedParts;
            // These visitor calls are not wrapped in try/catch like moves are; an exception here
            // leaves EndDrag before Redraw and SetDefault.
            DraggedObjects.ForEach(p => p.Accept(visitor));
        }

        private void HandleClick()
        {
            IClickVisitor visitor = _getClickVisitor();
            visitor.AffectedParts = DraggedParts;
            DraggedObjects.ForEach(p => p.Accept(visitor));
        }
    }
}
