/*
 * Keeps the crosshair's state: a visibility flag, the point where a button was pressed and the
 * current cursor point, each tied to the frame it happened in. Every setter requests a redraw so
 * the crosshair follows input at once.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class CrossHairService : ICrossHairService
    {
        /// <summary>
        /// Frame of the last press; it stays set after ResetKeyDown, which clears only the point.
        /// </summary>
        private Guid _pressedFrame;
        private Guid _movedFrame;
        private Point? _keyDownPoint;
        private Point? _cursorPoint;
        private readonly IDrawRequestor _drawRequestor;
        private bool _isVisible;

        public CrossHairService(IDrawRequestor drawRequestor)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            _drawRequestor = drawRequestor;
            _isVisible = true;
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Redraws even when the value did not change.
                _drawRequestor.Redraw();
            }
        }

        public Guid GetPressedFrame()
        {
            return _pressedFrame;
        }

        public void SetKeyDownPosition(Guid frameId, Point point)
        {
            // Guid.Empty stands for no frame and is rejected, though it is reported as
            // ArgumentNullException.
            if (frameId == Guid.Empty)
            {
                throw new ArgumentNullException("frameId");
            }
            _pressedFrame = frameId;
            _keyDownPoint = point;
            _drawRequestor.Redraw();
        }

        public Point? GetKeyDownPoint()
        {
            return _keyDownPoint;
        }

        public void ResetKeyDown()
        {
            _keyDownPoint = null;
            _drawRequestor.Redraw();
        }

        public void SetPosition(Guid frameId, Point? point)
        {
            if (frameId == Guid.Empty)
            {
                throw new ArgumentNullException("frameId");
            }
            _movedFrame = frameId;
            // A null point is accepted and stored, clearing the cursor position.
            _cursorPoint = point;
            _drawRequestor.Redraw();
        }

        public Guid GetMovedFrame()
        {
            return _movedFrame;
        }

        public Point? GetPositionPoint()
        {
            return _cursorPoint;
        }
    }
}
