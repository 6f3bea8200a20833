using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="Triangle" /> object.
    /// </summary>
    public class TriangleDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Specifies triangle base width and height.
        /// </summary>
        internal const int TriangleBaseSize = 50;

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="TriangleDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public TriangleDrawingEventHandler(IEventHandlerService eventHandlerService,
              IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Creates the <see cref="Triangle" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // The click is the apex; the base is 50 pixels below it, running 50 pixels to each
            // side. Example: a click at (100,100) gives (50,150) and (150,150).
            var secondPoint = new ChartPoint(
                XTransformationService.GetDateByScreenX(((int)point.X) - TriangleBaseSize),
                YTransformationService.GetValueByY((int)point.Y + TriangleBaseSize));

            var thirdPoint = new ChartPoint(
                XTransformationService.GetDateByScreenX(((int)point.X) + TriangleBaseSize),
                YTransformationService.GetValueByY((int)point.Y + TriangleBaseSize));

            return new Triangle(chartPoint, secondPoint, thirdPoint);
        }
    }
}
