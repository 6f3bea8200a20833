using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// Represents base class of the drawing event handlers providing single left button click drawing process.
    /// </summary>
    public abstract class ClickDrawingEventHandlerBase : ChartObjectEventHandler
    {
        #region Constructors

        protected ClickDrawingEventHandlerBase(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Completes the drawing process when left mouse button is down.
        /// </summary>
        /// <param name="point">The point where left mouse button is down.</param>
        /// <param name="element">The element.</param>
        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            base.OnMouseLeftButtonDown(point, element);
            // Creation finishes on the same press that places the object; there is no drag phase.
            OnObjectCreated();
        }
    }
}
