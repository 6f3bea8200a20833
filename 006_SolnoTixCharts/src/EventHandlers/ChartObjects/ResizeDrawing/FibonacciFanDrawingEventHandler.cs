using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// The chart object event handler for drawing by <see cref="FibonacciFan" /> object.
    /// </summary>
    public class FibonacciFanDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="FibonacciFanDrawingEventHandler" /> class.
        /// </summary>
        public FibonacciFanDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates <see cref="FibonacciFan" /> for drawing process.
        /// </summary>
        /// <returns>Fibonacci fan to draw.</returns>
        protected override FibonacciObjectBase CreateObject()
        {
            // A plain fan needs no setup before drawing, unlike the arc, which needs a scale.
            return new FibonacciFan();
        }

        #endregion
    }
}
