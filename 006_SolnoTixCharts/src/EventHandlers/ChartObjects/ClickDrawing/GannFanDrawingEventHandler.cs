using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    public class GannFanDrawingEventHandler : GannLineDrawingEventHandler
    {
        #region Properties

        /// <summary>
        /// Gets the base scale, which refers to the current zoom level of the chart.
        /// </summary>
        protected override decimal BaseScale
        {
            get
            {
                // The fan takes its base scale from its own template entry, not the Gann line
                // template.
                return TemplateService.GetChartObjectTemplates().GannObjects.GannFan.BaseScale;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="GannFanDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="templateService">The template service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public GannFanDrawingEventHandler(IEventHandlerService eventHandlerService,
            ITemplateService templateService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, templateService, propertyRegistry)
        {
        }

        #endregion

        protected override GannObjectBase CreateGannObject()
        {
            return new GannFan();
        }
    }
}
