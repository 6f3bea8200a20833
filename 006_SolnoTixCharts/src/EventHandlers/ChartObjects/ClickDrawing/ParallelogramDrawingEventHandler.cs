using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="Parallelogram" /> object.
    /// </summary>
    public class ParallelogramDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Specifies parallelogram base width and height.
        /// </summary>
        internal const int BaseSize = 50;

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="ParallelogramDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public ParallelogramDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Creates the <see cref="Parallelogram" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // The shape is a 50-pixel square with its top-left corner at the click, followed by
            // the midpoints of its four sides: top, right, bottom, left. Example: a click at
            // (100,100) gives a midpoint at (125,100).
            return new Parallelogram(
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + BaseSize),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + BaseSize),
                YTransformationService.GetValueByY((int)point.Y + BaseSize),
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y + BaseSize),
                XTransformationService.GetDateByScreenX((int)point.X + 25),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + BaseSize),
                YTransformationService.GetValueByY((int)point.Y + 25),
                XTransformationService.GetDateByScreenX((int)point.X + 25),
                YTransformationService.GetValueByY((int)point.Y + BaseSize),
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y + 25));
        }
    }
}
