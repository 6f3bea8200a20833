using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="FibonacciTimeExtension" /> object.
    /// </summary>
    public class FibonacciTimeExtensionDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="FibonacciTimeExtensionDrawingEventHandler" /> class.
        /// </summary>
        public FibonacciTimeExtensionDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Creates <see cref="FibonacciTimeExtension" /> for drawing process.
        /// </summary>
        /// <returns>Fibonacci time extension to draw.</returns>
        protected override FibonacciObjectBase CreateObject()
        {
            // A plain time extension needs no setup before drawing, unlike the arc, which needs a
            // scale.
            return new FibonacciTimeExtension();
        }
    }
}
