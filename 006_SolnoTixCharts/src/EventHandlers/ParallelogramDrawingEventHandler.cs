/*
 * Turns a single chart click into a parallelogram chart object of fixed on-screen size.
 * CreateObject takes the click position in screen pixels and lays out a 50-pixel square whose
 * first corner is the click, plus the midpoint of each side. It converts every point to a date and
 * a value through the X and Y transformation services, then tags the object with the frame id it
 * was created in.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
    public class ParallelogramDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Side length of the initial square in screen pixels; the offsets of 25 in CreateObject
        /// are half of it.
        /// </summary>
        private const int ParallelogramBaseSize = 50;

        public ParallelogramDrawingEventHandler(
            IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry,
            [NotNull] IChartObjectService chartObjectService,
            [NotNull] IXTransformationService xTransformationService,
            [NotNull] IYTransformationService yTransformationService)
            : base(
                eventHandlerService,
                propertyRegistry,
                chartObjectService,
                xTransformationService,
                yTransformationService)
        {
        }

        protected override IChartObject CreateObject(Guid frameId, Point point)
        {
            // Click coordinates are truncated to int before conversion. The first four pairs are
            // the corners, going clockwise from the click: a click at (100, 200) gives (100,200),
            // (150,200), (150,250) and (100,250). The last four pairs are the side midpoints
            // (125,200), (150,225), (125,250) and (100,225).
            return new Parallelogram(
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + ParallelogramBaseSize),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + ParallelogramBaseSize),
                YTransformationService.GetValueByY((int)point.Y + ParallelogramBaseSize),
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y + ParallelogramBaseSize),
                XTransformationService.GetDateByScreenX((int)point.X + 25),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X + ParallelogramBaseSize),
                YTransformationService.GetValueByY((int)point.Y + 25),
                XTransformationService.GetDateByScreenX((int)point.X + 25),
                YTransformationService.GetValueByY((int)point.Y + ParallelogramBaseSize),
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y + 25))
            {
                FrameId = frameId
            };
        }
    }
}
