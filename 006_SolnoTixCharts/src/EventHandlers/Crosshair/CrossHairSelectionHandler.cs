/*
 * Rectangle selection used in crosshair mode. It reuses the SelectionHandler behavior of
 * stretching the rectangle on moves and selecting on release, and keeps the crosshair on the
 * cursor. When done, it returns control to a new CrossHairEventHandler instead of the chart
 * handler.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.Crosshair
{
    public class CrossHairSelectionHandler : SelectionHandler
    {
        private readonly ICrossHairService _crossHairService;
        private readonly Func<CrossHairEventHandler> _getCrossHairEventHandler;

        public CrossHairSelectionHandler(ICrossHairService crossHairService, IChartObjectService chartObjectService, 
            ISelectionService selectionService, IEventHandlerHolder holder, Func<CrossHairEventHandler> getCrossHairEventHandler,
            Func<ChartEventHandler> getChartEventHandler, Func<ISelectedObjectsVisitor> getSelectedObjectsVisitor)
            : base(chartObjectService, selectionService, holder, getChartEventHandler, getSelectedObjectsVisitor)
        {
            // Both crosshair-specific arguments are required; the remaining ones are checked by
            // the SelectionHandler constructor, except for the visitor factory.
            if (crossHairService == null)
                throw new ArgumentNullException("crossHairService");
            if (getCrossHairEventHandler == null)
                throw new ArgumentNullException("getCrossHairEventHandler");
            _crossHairService = crossHairService;
            _getCrossHairEventHandler = getCrossHairEventHandler;
        }

        public override void OnMouseMove(Point point)
        {
            // The base call moves the selection end first, then the crosshair is placed on the
            // same point.
            base.OnMouseMove(point);
            _crossHairService.SetPosition(FrameId, point);
        }

        /// <summary>
        /// SelectionHandler puts this result into the holder on release, so overriding it keeps the
        /// chart in crosshair mode after a selection.
        /// </summary>
        protected override IEventHandler GetDefaultState()
        {
            return _getCrossHairEventHandler();
        }
    }
}
