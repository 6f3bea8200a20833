/*
 * Active while the left button is held after a plain crosshair press. It keeps the crosshair on
 * the cursor for this frame. On release it clears the key-down position stored at the press and
 * installs a new CrossHairEventHandler in the holder.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.Crosshair
{
    public class CrossHairLabelHandler : EventHandlerBase
    {
        private readonly IEventHandlerHolder _holder;
        private readonly ICrossHairService _crossHairService;
        private readonly Func<CrossHairEventHandler> _getCrossHairEventHandler;

        /// <summary>
        /// All three dependencies are required; a null one throws ArgumentNullException.
        /// </summary>
        public CrossHairLabelHandler(IEventHandlerHolder holder, ICrossHairService crossHairService, 
            Func<CrossHairEventHandler> getCrossHairEventHandler)
        {
            if (holder == null)
                throw new ArgumentNullException("holder");
            if (crossHairService == null)
                throw new ArgumentNullException("crossHairService");
            if (getCrossHairEventHandler == null)
                throw new ArgumentNullException("getCrossHairEventHandler");
            _holder = holder;
            _crossHairService = crossHairService;
            _getCrossHairEventHandler = getCrossHairEventHandler;
        }

        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            _crossHairService.SetPosition(FrameId, point);
        }

        public override void OnMouseLeftButtonUp(Point point)
        {
            // The base release call runs first, ending the mouse capture taken on the press.
            base.OnMouseLeftButtonUp(point);
            // The key-down position is cleared before the handler swap, so the new crosshair
            // handler starts without one.
            _crossHairService.ResetKeyDown();
            _holder.Handler = _getCrossHairEventHandler();
        }
    }
}
