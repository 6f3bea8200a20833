using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// Represents base class of the chart object event handler which responds to object creation and resizing.
    /// </summary>
    /// <typeparam name="T">Concrete type of chart object.</typeparam>
    public abstract class ResizeOnCreateEventHandler<T> : ChartObjectEventHandler
        where T : class, IChartObject
    {
        #region Methods

        /// <summary>
        /// Sets the point where chart object is resized to.
        /// </summary>
        /// <param name="point">The resize point.</param>
        protected abstract void Resize(ChartPoint point);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current chart object in creation.
        /// </summary>
        protected T ChartObject { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="ResizeOnCreateEventHandler{T}" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        protected ResizeOnCreateEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Occurs when left mouse button is up and completes <see cref="ChartObjectEventHandler.IsCreationInProgress" />.
        /// </summary>
        /// <param name="point">The point where left mouse button is up.</param>
        public override void OnMouseLeftButtonUp(Point point)
        {
            // Runs before ChartObject is cleared, so overrides can still reach the object being
            // created.
            OnResizeCompleted();

            if (ChartObject != null)
            {
                // An object that is still invalid when the button is released, such as one of zero
                // size, is removed rather than kept.
                if (!ChartObject.IsValid)
                {
                    ChartObjectService.Remove(ChartObject);
                }

                DrawRequestor.Redraw();

                // Cleared before OnObjectCreated, so later mouse moves stop resizing the finished
                // object.
                ChartObject = null;
                OnObjectCreated();
            }
            base.OnMouseLeftButtonUp(point);
        }

        /// <summary>
        /// Occurs when mouse is moved over the chart panel.
        /// </summary>
        /// <param name="point">Mouse position.</param>
        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            // With no object in creation, mouse moves only do the base handling.
            if (ChartObject == null)
            {
                return;
            }

            // Converts the screen position to chart coordinates and redraws after every resize so
            // the shape follows the cursor.
            Resize(GetChartPoint(point));
            DrawRequestor.Redraw();
        }

        #endregion

        /// <summary>
        /// Occurs when resizing is completed.
        /// </summary>
        protected virtual void OnResizeCompleted()
        {
        }
    }
}
