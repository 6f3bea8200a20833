/*
 * Acts as the idle mouse handler for a chart frame. On a left press it looks at what lies under
 * the pointer and whether Ctrl is held, then decides which interaction comes next and puts that
 * handler into the shared holder, so that later mouse events go to it. A press on an object part
 * without Ctrl starts an object drag, and a press with Ctrl starts a rectangle selection. A press
 * on a candle in a bars frame only marks that bar as selected, and any other press begins panning.
 * Between presses, mouse moves update the tooltip and cursor shape for the part under the pointer,
 * limited by a frequency limiter.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart;
using IxneDor.Core;
using Prism.Events;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for chart events.
    /// </summary>
    public class ChartEventHandler : ObjectInteractionHandler
    {
        private readonly ICursorService _cursorService;
        private readonly IEventHandlerHolder _holder;
        private readonly ISelectionService _selectionService;
        private readonly ITradeTextBuilder _tradeTextBuilder;
        private readonly Func<ICandlesLayer> _candlesLayer;
        private readonly Func<IDragChartHandler> _getDragChartHandler;
        private readonly Func<ISelectionHandler> _getSelectionHandler;

        /// <summary>
        /// Limits how often OnMouseMove does its hit test, tooltip and cursor update; when CanDo is
        /// false the move ends after the base call.
        /// </summary>
        private readonly FrequencyLimiter _moveLimiter = new FrequencyLimiter(200);
    

        /// <summary>
        /// Creates an instance of <see cref="ChartEventHandler"/>. 
        /// </summary>
        public ChartEventHandler(
            IModelTracker modelTracker, 
            IDrawRequestor drawRequestor, 
            IEventAggregator eventAggregator, 
            IDisplaySettingsService displaySettingsService, 
            ICursorService cursorService,
            IEventHandlerHolder holder, 
            ISelectionService selectionService,
            IChartObjectService chartObjectService,
            IFrameHolder frameHolder,
            IFrameService frameService,
            ITradeTextBuilder tradeTextBuilder,
            Func<ICandlesLayer> candlesLayer,
            Func<IDragChartHandler> getDragChartHandler,
            Func<ISelectionHandler> getSelectionHandler,
            Func<IDragChartObjectsHandler> getDragChartObjectsHandler,
            Func<IClickedPartsVisitor> getClickedPartsVisitor) 
            : base(modelTracker, drawRequestor, eventAggregator, displaySettingsService, chartObjectService, frameHolder, frameService, getDragChartObjectsHandler, getClickedPartsVisitor)
        {
            _tradeTextBuilder = tradeTextBuilder;
            _candlesLayer = candlesLayer;
            _getDragChartHandler = getDragChartHandler;
            _getSelectionHandler = getSelectionHandler;
            _cursorService = cursorService;
            _holder = holder;
            _selectionService = selectionService;     
        }

        /// <summary>
        /// Called when mouse left button down.
        /// </summary>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            base.OnMouseLeftButtonDown(point, element);
            // Clears any hover tooltip first, so it does not stay on screen while a drag,
            // selection or pan is running.
            _cursorService.SetTooltip(null);

            IChartObjectPart part = GetPartByPoint(point);
            IEventHandler eventHandler;

            // Ctrl takes priority over a hit part, so Ctrl-clicking an object leads to selection,
            // not to dragging it.
            if (part != null && !IsCtrlPressed)
            {   // Start drag object mode.
                eventHandler = CreateDragObjectState(point, part);
            }
            else if (IsCtrlPressed)
            {   // Start selection mode.
                // ToObject may give null when nothing was hit; CreateSelectionState then starts
                // the rectangle without marking any object selected.
                eventHandler = CreateSelectionState(point, ToObject(part));
            }
            else
            {   // Start drag chart mode or click processing.
                // Candle hit-testing is done only in frames of type Bars; in other frames bar
                // stays null and the press always starts panning.
                var bar = Frame.Type == FrameType.Bars ? _candlesLayer().GetBarShape(point) : null;

                if (bar != null)
                {   // Click on the candle.
                    // A candle click sets the selected bar, redraws and returns before the holder
                    // is touched, so this handler stays active.
                    Model.SelectedBar = bar.Bar;
                    DrawRequestor.Redraw();
                    return;
                }
                else
                {   // Start drag chart mode.
                    eventHandler = CreateDragChartHandler(point);
                }
            }

            // If the chosen creation method returns null, the current handler is left in place.
            if (eventHandler != null)
            {
                _holder.Handler = eventHandler;
            }
        }

        /// <summary>
        /// Called when mouse leave.
        /// </summary>
        public override void OnMouseLeave()
        {
            base.OnMouseLeave();
            _cursorService.SetTooltip(null);
        }

        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            if (!_moveLimiter.CanDo)
            {
                return;
            }

            IChartObjectPart part = GetPartByPoint(point);
            IChartObject chartObject = ToObject(part);
            // Tooltip text comes from the object that owns the hit part and is built with the
            // trade text builder; with nothing under the pointer the tooltip is cleared and the
            // cursor reset to Default.
            _cursorService.SetTooltip(chartObject != null ? chartObject.GetTooltipText(_tradeTextBuilder) : null);
            _cursorService.SetCursor(part != null ? part.Cursor : CursorType.Default);
        }

        /// <summary>
        /// Starts panning: it clears the selected bar, deselects every selected chart object and
        /// shows the drag cursor. It then seeds the drag handler's PreviousPoint with the press
        /// point, so the first move measures its offset from where the button went down.
        /// </summary>
        private IEventHandler CreateDragChartHandler(Point point)
        {
            Model.SelectedBar = null;
            _cursorService.SetCursor(CursorType.Drag);
            ChartObjectService.ForEach<IChartObject>(p => p.IsSelected, p => p.IsSelected = false);
            var handler = _getDragChartHandler();
            handler.PreviousPoint = point;
            return handler;
        }

        /// <summary>
        /// Starts a rectangle selection in this frame at the press point; a clicked object, if
        /// there is one, is marked selected before the selection handler takes over.
        /// </summary>
        private IEventHandler CreateSelectionState(Point point, IChartObject clickedObject)
        {
            if (clickedObject != null)
            {
                clickedObject.IsSelected = true;
            }

            _selectionService.SetStart(FrameId, SelectionType.Rectangle, point);
            return _getSelectionHandler();
        }
    }
}
