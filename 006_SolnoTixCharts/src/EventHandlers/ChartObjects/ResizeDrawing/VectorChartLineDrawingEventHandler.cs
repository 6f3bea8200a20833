using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    /// <summary>
    /// Represents base class of the drawing event handler for creating <see cref="VectorChartLine" /> object.
    /// </summary>
    /// <typeparam name="T">Concrete type of vector chart line.</typeparam>
    public class VectorChartLineDrawingEventHandler<T> : ResizeOnCreateEventHandler<VectorChartLine>
        where T : VectorChartLine, new()
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="VectorChartLineDrawingEventHandler{T}" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public VectorChartLineDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // T is created here, but ChartObject is typed as VectorChartLine, so Resize only moves
            // EndPoint.
            var line = new T
            {
                StartPoint = new ChartPoint(chartPoint),
                EndPoint = new ChartPoint(chartPoint)
            };

            // Storing the line in ChartObject is what lets mouse moves resize it; a null there
            // would leave the line at zero length.
            return ChartObject = line;
        }

        protected override void Resize(ChartPoint point)
        {
            ChartObject.EndPoint = new ChartPoint(point);
        }
    }
}
