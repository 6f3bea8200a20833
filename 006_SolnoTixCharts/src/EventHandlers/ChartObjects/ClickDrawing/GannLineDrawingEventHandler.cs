using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="GannLine" /> object.
    /// </summary>
    public class GannLineDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Specifies Gann angle run.
        /// </summary>
        internal const int GannBaseRun = 10;

        protected readonly ITemplateService TemplateService;

        /// <summary>
        /// Gets the base scale, which refers to the current zoom level of the chart.
        /// </summary>
        protected virtual decimal BaseScale
        {
            get
            {
                return TemplateService.GetChartObjectTemplates().GannObjects.GannLine.BaseScale;
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="GannLineDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="templateService">The template service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public GannLineDrawingEventHandler(IEventHandlerService eventHandlerService,
            ITemplateService templateService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
            TemplateService = templateService;
        }

        #endregion

        /// <summary>
        /// Creates the <see cref="GannLine" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // Subclasses pick the Gann type; all of them start at the click with run 10 and the
            // template's base scale.
            var gannObject = CreateGannObject();
            gannObject.StartPoint = chartPoint;
            gannObject.Run = GannBaseRun;
            // The scale is read from the template on each creation, so template changes apply to
            // new objects.
            gannObject.Scale = BaseScale;
            return gannObject;
        }

        protected virtual GannObjectBase CreateGannObject()
        {
            return new GannLine();
        }
    }
}
