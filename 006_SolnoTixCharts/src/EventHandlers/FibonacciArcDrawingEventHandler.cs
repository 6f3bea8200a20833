/*
 * Draws a Fibonacci arc with the shared two-point drag. It adds one step at creation: the arc gets
 * an absolute scale of 1, using the current market's price precision from the model tracker. Both
 * extra services are null-checked before the base constructor's checks are relied on.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class FibonacciArcDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        #region Fields

        private readonly IModelTracker _modelTracker;

        private readonly ITemplateService _templateService;

        #endregion

        public FibonacciArcDrawingEventHandler(IModelTracker modelTracker, 
            IEventHandlerService eventHandlerService, IXTransformationService xTransformationService, 
            IYTransformationService yTransformationService, IPeriodService periodService, 
            IChartObjectService chartObjectService, IDrawRequestor drawRequestor, ITemplateService templateService, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
            if (modelTracker == null)
                throw new ArgumentNullException("modelTracker");

            if (templateService == null)
                throw new ArgumentNullException("templateService");

            _modelTracker = modelTracker;
            _templateService = templateService;
        }

        /// <summary>
        /// Called by the base Create before the points are set. The scale therefore depends on the
        /// transformation services and the price decimal places, not on the click position.
        /// </summary>
        protected override FibonacciObjectBase CreateObject()
        {
            var arc = new FibonacciArc();
            arc.SetAbsoluteScale(1, XTransformationService, YTransformationService, _modelTracker.Model.Market.PriceDecimalPlaces);
            return arc;
        }

    }

}
