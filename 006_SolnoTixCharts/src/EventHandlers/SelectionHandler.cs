/*
 * Handles a rectangle selection in progress. Each mouse move stretches the selection service's
 * rectangle to the cursor. On left release, a selected-objects visitor collects the objects in
 * this frame that the rectangle covers, and the frame's earlier selection is replaced with them.
 * The rectangle is then cleared and the holder gets the default state. Subclasses redirect where
 * control goes afterwards by overriding GetDefaultState.
 */
using System;
using System.Windows;
using IxneDor.Collections;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class SelectionHandler : EventHandlerBase, ISelectionHandler
    {
        private readonly IChartObjectService _chartObjectService;
        private readonly ISelectionService _selectionService;
        private readonly IEventHandlerHolder _holder;

        private readonly Func<ChartEventHandler> _getChartEventHandler;
        private readonly Func<ISelectedObjectsVisitor> _getSelectedObjectsVisitor;

        /// <summary>
        /// Every argument except the visitor factory is null-checked; that factory is invoked on
        /// every release.
        /// </summary>
        public SelectionHandler(IChartObjectService chartObjectService, ISelectionService selectionService, IEventHandlerHolder holder,
            Func<ChartEventHandler> getChartEventHandler, Func<ISelectedObjectsVisitor> getSelectedObjectsVisitor)
        {
            if (chartObjectService == null)
                throw new ArgumentNullException("chartObjectService");
            if (selectionService == null)
                throw new ArgumentNullException("selectionService");
            if (holder == null)
                throw new ArgumentNullException("holder");
            if (getChartEventHandler == null)
                throw new ArgumentNullException("getChartEventHandler");
            _chartObjectService = chartObjectService;
            _selectionService = selectionService;
            _holder = holder;
            _getChartEventHandler = getChartEventHandler;
            _getSelectedObjectsVisitor = getSelectedObjectsVisitor;
        }

        public override void OnMouseMove(Point point)
        {
            base.OnMouseMove(point);
            _selectionService.SetEnd(point);
        }

        public override void OnMouseLeftButtonUp(Point point)
        {
            base.OnMouseLeftButtonUp(point);
            var visitor = _getSelectedObjectsVisitor();
            // The visitor is given the rectangle before it visits this frame's objects.
            visitor.Selection = _selectionService.Selection.Rectangle;
            _chartObjectService.ForEach(FrameId, visitor);
            // Deselection runs after the visit and before re-selecting. Objects that were selected
            // and lie inside the rectangle therefore end up selected, and only objects in this
            // frame lose their selection.
            _chartObjectService.ForEach<IChartObject>(e => e.FrameId == FrameId && e.IsSelected, e => e.IsSelected = false);

            visitor.SelectedObjects.ForEach(p => p.IsSelected = true);
            // The rectangle is cleared only after the visitor has used it.
            _selectionService.Clear();
            // The next handler is installed last, once the selection state is final.
            _holder.Handler = GetDefaultState();
        }

        protected virtual IEventHandler GetDefaultState()
        {
            return _getChartEventHandler();
        }
    }
}
