using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="Comment" /> object.
    /// </summary>
    public class CommentDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        private readonly IModelTracker _modelTracker;

        /// <summary>
        /// Initializes an instance of the <see cref="CommentDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="modelTracker">The model tracker.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public CommentDrawingEventHandler(IEventHandlerService eventHandlerService,
            IModelTracker modelTracker,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }

            _modelTracker = modelTracker;
        }

        /// <summary>
        /// Creates the <see cref="Comment" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // The comment is offered in the properties dialog before it is placed; a cancelled or
            // null result means no object is created.
            var comment = new Comment(chartPoint) { FrameId = FrameId };
            if (!_modelTracker.Model.ShowProperties(comment).GetValueOrDefault())
            {
                return null;
            }

            return comment;
        }
    }
}
