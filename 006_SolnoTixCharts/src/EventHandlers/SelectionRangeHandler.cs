using System;
using System.Windows;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for selection range events.
    /// </summary>
    public class SelectionRangeHandler : EventHandlerBase
    {
        private readonly ISelectionService _selectionService;
        private readonly ICursorService _cursorService;
        private readonly IModelTracker _modelTracker;

        /// <summary>
        /// Creates an instance of <see cref="SelectionRangeHandler"/>. 
        /// </summary>
        public SelectionRangeHandler(ISelectionService selectionService, ICursorService cursorService, IModelTracker modelTracker)
        {
            // Dependencies are not null-checked here, unlike the other handlers.
            _selectionService = selectionService;
            _cursorService = cursorService;
            _modelTracker = modelTracker;
            _cursorService.SetCursor(CursorType.SelectRange);
        }

        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            if (_selectionService.HasSelection(FrameId))
            {
                _selectionService.SetEnd(point);
            }
        }

        /// <summary>
        /// Called when mouse left button down.
        /// </summary>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            base.OnMouseLeftButtonDown(point, element);
            // The start point begins a range selection in this frame; moves extend it only while
            // it exists.
            _selectionService.SetStart(FrameId, SelectionType.Range, point);
        }

        /// <summary>
        /// Called when mouse left button up.
        /// </summary>
        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            // Take the selection before clearing the service, since its rectangle is needed for
            // copying afterwards.
            Selection selection = _selectionService.Selection;
            _selectionService.Clear();
            _cursorService.SetCursor(CursorType.Default);

            _modelTracker.Model.CopyPrices(selection.Rectangle);
            // One range selection per activation: after copying, the chart returns to the default
            // handler.
            _modelTracker.Model.EventHandler = SolnoTix.Charts.Enums.EventHandlerType.Default;
        }
    }
}
