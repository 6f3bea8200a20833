/*
 * Adds input dispatch to a layered drawing view model. Each keyboard or mouse callback fetches the
 * current handler from the event-handler holder and stamps it with the current frame's id. The
 * call is then forwarded through the logger's SafeInvoke, so an exception thrown by a handler is
 * handled there instead of reaching the view. Subclasses override these virtuals and call the base
 * first to add their own behaviour.
 */
using System;
using System.Windows;
using System.Windows.Input;
using IxneDor.Logging;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ViewModels
{
    public abstract class HandledDrawingViewModel : DrawingViewModel
    {
        private readonly IEventHandlerHolder _eventHandlerHolder;
        private readonly IFrameHolder _frameHolder;

        protected HandledDrawingViewModel(
            IEventHandlerHolder eventHandlerHolder,
            IFrameHolder frameHolder,
            ILayerFactory layerFactory,
            ILogger logger)
            : base(layerFactory, logger)
        {
            // Both holders are read on every input event, so a null is rejected up front rather
            // than failing on the first mouse move.
            if (frameHolder == null)
            {
                throw new ArgumentNullException("frameHolder");
            }
            if (eventHandlerHolder == null)
            {
                throw new ArgumentNullException("eventHandlerHolder");
            }

            _eventHandlerHolder = eventHandlerHolder;
            _frameHolder = frameHolder;
        }

        public virtual void OnKeyDown(KeyEventArgs e)
        {
            SafeDo(GetHandler().OnKeyDown, e.Key);
        }

        public virtual void OnMouseWheel(Point point, int delta)
        {
            // Only the wheel delta reaches the handler; the point is available to overrides such
            // as the cursor update.
            SafeDo(GetHandler().OnMouseWheel, delta);
        }

        public virtual void OnMouseLeftButtonDown(IInputElement element, Point point)
        {
            SafeDo(GetHandler().OnMouseLeftButtonDown, point, element);
        }

        public virtual void OnMouseLeftButtonUp(Point point)
        {
            SafeDo(GetHandler().OnMouseLeftButtonUp, point);
        }

        public virtual void OnMouseLeave(MouseEventArgs e)
        {
            // The handler's OnMouseLeave takes no arguments, so the event args are not passed on.
            Logger.SafeInvoke(GetHandler().OnMouseLeave);
        }

        public virtual void OnMouseMove(Point point)
        {
            SafeDo(GetHandler().OnMouseMove, point);
        }

        public virtual void OnMouseRightButtonDown(Point point, MouseButtonState leftButton)
        {
            SafeDo(GetHandler().OnMouseRightButtonDown, point, leftButton);
        }

        /// <summary>
        /// The handler and frame are looked up fresh on every call, so swapping either holder's
        /// content takes effect at the next input event.
        /// </summary>
        private IEventHandler GetHandler()
        {
            var eventHandler =_eventHandlerHolder.Handler;
            // FrameId is set before each dispatch because the same handler instance can serve
            // several frames.
            eventHandler.FrameId = _frameHolder.Frame.Id;
            return eventHandler;
        }

        /// <summary>
        /// The action and argument are captured in a closure so the call runs inside SafeInvoke.
        /// </summary>
        private void SafeDo<T>(Action<T> action, T e)
        {
            Logger.SafeInvoke(()=> action.Invoke(e));
        }

        private void SafeDo<T1, T2>(Action<T1, T2> action, T1 e1, T2 e2)
        {
            Logger.SafeInvoke(() => action.Invoke(e1, e2));
        }
    }
}
