using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// The chart object event handler for drawing by <see cref="FibonacciChannel" /> object.
    /// </summary>
    public class FibonacciChannelDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        /// <summary>
        /// Specifies width of <see cref="FibonacciChannel" /> when drawing is sealed.
        /// </summary>
        internal const float SealedWidth = 0.5f;

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="FibonacciChannelDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public FibonacciChannelDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates <see cref="FibonacciChannel" /> for drawing process.
        /// </summary>
        /// <returns>Fibonacci channel to draw.</returns>
        protected override FibonacciObjectBase CreateObject()
        {
            // Each new channel takes the handler's sealed width of 0.5, so the channel width is
            // the same for every channel drawn this way.
            return new FibonacciChannel { SealedWidth = SealedWidth };
        }

        #endregion
    }
}
