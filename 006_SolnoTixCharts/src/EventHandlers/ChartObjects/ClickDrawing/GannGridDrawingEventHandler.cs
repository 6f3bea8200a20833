using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    public class GannGridDrawingEventHandler : GannLineDrawingEventHandler
    {
        #region Properties

        /// <summary>
        /// Gets the base scale, which refers to the current zoom level of the chart.
        /// </summary>
        protected override decimal BaseScale
        {
            get
            {
                // The grid takes its base scale from its own template entry, not the Gann line
                // template.
                return TemplateService.GetChartObjectTemplates().GannObjects.GannGrid.BaseScale;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="GannGridDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="templateService">The template service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public GannGridDrawingEventHandler(IEventHandlerService eventHandlerService,
            ITemplateService templateService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, templateService, propertyRegistry)
        {
        }

        #endregion

        protected override GannObjectBase CreateGannObject()
        {
            return new GannGrid();
        }
    }
}
