using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// The chart object event handler for drawing by <see cref="FibonacciRetracement" /> object.
    /// </summary>
    public class FibonacciRetracementDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="FibonacciRetracementDrawingEventHandler" /> class.
        /// </summary>
        public FibonacciRetracementDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates <see cref="FibonacciRetracement" /> for drawing process.
        /// </summary>
        /// <returns>Fibonacci retracement to draw.</returns>
        protected override FibonacciObjectBase CreateObject()
        {
            // A plain retracement needs no setup before drawing, unlike the arc, which needs a
            // scale.
            return new FibonacciRetracement();
        }

        #endregion
    }
}
