/*
 * Base for handlers that place a new chart object with the mouse. A left-button press converts the
 * screen point into a chart point through the X and Y transformation services and asks the
 * subclass's Create for an object. If one comes back, it is stamped with the handler's frame id
 * and added to the chart object service. Escape returns to the default handler through the event
 * handler service. OnObjectCreated does the same when the chart properties ask for an automatic
 * switch to the selection tool. The public service properties are assigned after construction and
 * are read on every press.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects
{
    /// <summary>
    /// Is the base class for the state that creates a chart object.
    /// Is in charge of adding the created objects to the chart object service.
    /// </summary>
    public abstract class ChartObjectEventHandler : EventHandlerBase
    {
        private readonly IEventHandlerService _eventHandlerService;
        private readonly IChartPropertyRegistry _propertyRegistry;

        public IXTransformationService XTransformationService { get; set; }

        public IYTransformationService YTransformationService { get; set; }

        public IChartObjectService ChartObjectService { get; set; }

        public IDrawRequestor DrawRequestor { get; set; }

        /// <summary>
        /// Both arguments are required; a null one throws ArgumentNullException before any field is
        /// set.
        /// </summary>
        protected ChartObjectEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry)
        {
            if (eventHandlerService == null)
                throw new ArgumentNullException("eventHandlerService");
            if (propertyRegistry == null)
                throw new ArgumentNullException("propertyRegistry");
            _eventHandlerService = eventHandlerService;
            _propertyRegistry = propertyRegistry;
        }

        public override void OnKeyDown(Key key)
        {
            base.OnKeyDown(key);
            if (key == Key.Escape)
            {
                SetDefaultHandler();
            }
        }

        public override void OnMouseLeftButtonDown(Point point, IInputElement element)
        {
            // The base call hands the element to the input service's mouse capture before anything
            // is created.
            base.OnMouseLeftButtonDown(point, element);
            var chartObject = Create(point, GetChartPoint(point));
            // Create may return null, in which case nothing is added and no frame id is set.
            if (chartObject != null)
            {
                // The frame id is set before Add, so the object is stored with the frame the press
                // happened in.
                chartObject.FrameId = FrameId;
                ChartObjectService.Add(chartObject);
            }
        }

        protected abstract IChartObject Create(Point point, ChartPoint chartPoint);

        /// <summary>
        /// Subclasses call this when an object is finished; with AutoSwichSelectionTool off, this
        /// handler stays active so another object can be drawn.
        /// </summary>
        protected void OnObjectCreated()
        {
            if (_propertyRegistry.ChartProperties.AutoSwichSelectionTool)
            {
                SetDefaultHandler();
            }
        }

        private void SetDefaultHandler()
        {
            _eventHandlerService.SetDefault();
        }

        protected ChartPoint GetChartPoint(Point point)
        {
            return new ChartPoint(XTransformationService, YTransformationService, point);
        }
    }
}
