/*
 * Lets the user draw a zoom area on a frame. Construction switches the cursor to the zoom shape. A
 * left press starts the zoom service's selection in this frame, moves extend it, and release
 * applies the zoom. Moves and release act only while this frame has a selection whose type is not
 * YRange. Release always clears the selection and restores the default handler, so one gesture
 * ends the mode.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Provides an event handler for zoom drawing events.
    /// </summary>
    public class ZoomDrawingEventHandler : EventHandlerBase
    {
        private readonly IZoomService _zoomService;
        private readonly IEventHandlerService _eventHandlerService;

        /// <summary>
        /// Creates an instance of <see cref="ZoomDrawingEventHandler"/>. 
        /// </summary>
        public ZoomDrawingEventHandler(IZoomService zoomService, ICursorService cursorService, IEventHandlerService eventHandlerService)
        {
            if (zoomService == null)
            {
                throw new ArgumentNullException("zoomService");
            }

            if (cursorService == null)
            {
                throw new ArgumentNullException("cursorService");
            }

            if (eventHandlerService == null)
            {
                throw new ArgumentNullException("eventHandlerService");
            }

            _zoomService = zoomService;
            _eventHandlerService = eventHandlerService;
            // The cursor is set as soon as the handler is created, before any press; the cursor
            // service is not stored, so this class never resets the cursor itself.
            cursorService.SetCursor(CursorType.Zoom);
        }

        /// <summary>
        /// Called when mouse left button down.
        /// </summary>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            base.OnMouseLeftButtonDown(point, element);
            _zoomService.SetStart(FrameId, point);
        }

        /// <summary>
        /// Called when mouse move.
        /// </summary>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            // The end point moves only when this frame has a selection that is not of type YRange;
            // otherwise the move is ignored.
            if (_zoomService.HasSelection(FrameId) && _zoomService.Selection.Type != SelectionType.YRange)
            {
                _zoomService.SetEnd(point);
            }
        }

        /// <summary>
        /// Called when mouse left button up.
        /// </summary>
        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            if (_zoomService.HasSelection(FrameId) && _zoomService.Selection.Type != SelectionType.YRange)
            {
                _zoomService.Zoom();
            }
            // Clear and SetDefault run even when no zoom was applied, for example on a release
            // without a prior press, so the mode ends either way.
            _zoomService.Clear();
            _eventHandlerService.SetDefault();
        }

    }
}
