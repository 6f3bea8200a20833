/*
 * Gives the date ruler its background colour, taken from the ruler template, while drawing is left
 * to the base class and the date layer factory.
 */
using System.Drawing;
using IxneDor.Logging;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ViewModels
{
    internal class DateRuleViewModel : DrawingViewModel
    {
        private readonly ITemplateService _templateService;

        protected override Color BackgroundColor
        {
            get { return _templateService.GetRulerTemplate().BackgroundColor; }
        }

        public DateRuleViewModel( 
            ITemplateService templateService, 
            IDateLayerFactory layerFactory, 
            ILogger logger)
            : base(layerFactory, logger)
        {
            // The null check runs before the assignment, so BackgroundColor never reads a null
            // service later.
            if (templateService == null)
            {
                throw new System.ArgumentNullException("templateService");
            }
            _templateService = templateService;
        }
    }
}
