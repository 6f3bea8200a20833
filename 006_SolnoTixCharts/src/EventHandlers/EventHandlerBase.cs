/*
 * Common base for chart mouse and keyboard handlers. It carries a frame id and an input service
 * that are set from outside, and reports Ctrl and Alt with either side counting. It passes the
 * element to mouse capture on a left press and null on a left release. All other events default to
 * doing nothing.
 */
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Services;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public abstract class EventHandlerBase : IEventHandler
    {
        public System.Guid FrameId { get; set; }

        public IInputService InputService { get; set; }

        protected bool IsCtrlPressed
        {
            get
            {
                // Either the left or the right key counts. InputService must be assigned before
                // this is read, since it is dereferenced directly.
                return InputService.IsKeyDown(Key.LeftCtrl) || InputService.IsKeyDown(Key.RightCtrl);
            }
        }

        protected bool IsAltPressed
        {
            get
            {
                return InputService.IsKeyDown(Key.LeftAlt) || InputService.IsKeyDown(Key.RightAlt);
            }
        }

        public virtual void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            InputService.MouseCapture(element);
        }
        public virtual void OnMouseRightButtonDown(Point point, MouseButtonState leftButton)
        {
        }
        /// <summary>
        /// This is the counterpart of the capture call in OnMouseLeftButtonDown; the overrides in
        /// these handlers call it so the two stay paired.
        /// </summary>
        public virtual void OnMouseLeftButtonUp(Point point)
        {
            InputService.MouseCapture(null);
        }
        public virtual void OnMouseMove(Point point)
        {
        }
        public virtual void OnMouseLeave()
        {
        }
        public virtual void OnMouseWheel(int delta)
        {
        }
        public virtual void OnKeyDown(Key key)
        {
        }
    }
}
