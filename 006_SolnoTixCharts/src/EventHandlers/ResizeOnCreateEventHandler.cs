/*
 * Base for tools that draw an object by press, drag and release. On press, Create builds the
 * object at the click, and it is added to the chart service at once so it is drawn during the
 * drag. Each mouse move while an object exists passes the cursor's chart point to Resize and
 * redraws. On release, OnResizeCompleted runs, then an object that reports itself invalid is
 * removed. The chart is redrawn, the object is cleared and creation is signalled. ChartObject is
 * the state shared across these events: non-null only between press and release.
 */
using System;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public abstract class ResizeOnCreateEventHandler<T> : ChartObjectEventHandler
        where T : class, IChartObject
    {
        #region Fields

        private readonly IChartObjectService _chartObjectService;
        
        private readonly IDrawRequestor _drawRequestor;

        protected readonly IXTransformationService XTransformationService;
        protected readonly IYTransformationService YTransformationService;

        #endregion

        /// <summary>
        /// Set on press and cleared on release. Subclasses read it in Resize and in
        /// OnResizeCompleted.
        /// </summary>
        protected T ChartObject { get; private set; }

        protected ResizeOnCreateEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            if (periodService == null)
                throw new ArgumentNullException("periodService");

            if (chartObjectService == null)
                throw new ArgumentNullException("chartObjectService");

            if (drawRequestor == null)
                throw new ArgumentNullException("drawRequestor");

            XTransformationService = xTransformationService;
            YTransformationService = yTransformationService;

            this._chartObjectService = chartObjectService;

            _drawRequestor = drawRequestor;
        }

        public override void OnMouseLeftButtonDown(Guid frameId, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(frameId, e);
            // Create's result is dereferenced on the next line, so Create must not return null.
            ChartObject = Create(GetChartPoint(e));
            ChartObject.FrameId = frameId;
            _chartObjectService.Add(ChartObject);
        }

        public override void OnMouseLeftButtonUp(Guid frameId, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs before the null check, so overrides must handle a release with no object in
            // progress.
            OnResizeCompleted();
            if (ChartObject != null)
            {
                // The object was added on press, so an invalid result, such as one left at a
                // single point, has to be taken out again here.
                if (!ChartObject.IsValid)
                {
                    _chartObjectService.Remove(ChartObject);
                }

                _drawRequestor.Redraw();
                // Clearing the object stops later mouse moves from resizing it.
                ChartObject = null;
                OnObjectCreated();
            }
            // The base handler runs last, after the object is finished or discarded.
            base.OnMouseLeftButtonUp(frameId, e);
        }

        public override void OnMouseMove(Guid frameId, System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(frameId, e);

            // Moves before a press, or after a release, leave the chart alone.
            if (ChartObject == null)
            {
                return;
            }

            Resize(GetChartPoint(e));
            _drawRequestor.Redraw();
        }

        protected abstract T Create(ChartPoint point);

        protected abstract void Resize(ChartPoint chartPoint);

        protected virtual void OnResizeCompleted()
        {
        }

        /// <summary>
        /// X is cast to a whole pixel before the date lookup, while Y keeps its fraction when
        /// converted to a value.
        /// </summary>
        private ChartPoint GetChartPoint(System.Windows.Input.MouseEventArgs e)
        {
            var screenPoint = ToPoint(e);

            var chartPoint = new ChartPoint();
            chartPoint.Date = XTransformationService.GetDateByScreenX((int) screenPoint.X);
            chartPoint.Value = YTransformationService.GetValueByY((decimal)screenPoint.Y);

            return chartPoint;
        }

    }

}
