/*
 * Turns a single chart click into a triangle chart object. CreateObject places the apex at the
 * click and the two base corners 50 pixels further along the screen y axis and 50 pixels to either
 * side. Each screen point is converted to a date and a value through the transformation services,
 * and the object is tagged with its frame id.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
    public class TriangleDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        private const int TriangleBaseSize = 50;

        public TriangleDrawingEventHandler(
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
            // A click at (100, 200) gives the points (100,200), (50,250) and (150,250). The base
            // is 100 pixels wide, twice TriangleBaseSize, and the height is 50.
            return new Triangle(
                XTransformationService.GetDateByScreenX((int)point.X),
                YTransformationService.GetValueByY((int)point.Y),
                XTransformationService.GetDateByScreenX((int)point.X - TriangleBaseSize),
                YTransformationService.GetValueByY((int)point.Y + TriangleBaseSize),
                XTransformationService.GetDateByScreenX((int)point.X + TriangleBaseSize),
                YTransformationService.GetValueByY((int)point.Y + TriangleBaseSize))
            {
                FrameId = frameId
            };
        }
    }
}
