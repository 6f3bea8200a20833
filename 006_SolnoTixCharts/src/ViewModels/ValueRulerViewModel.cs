using System;
using System.Drawing;
using IxneDor.Logging;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    /// <summary>
    /// Draws a pane's value (Y) ruler on the ruler template's background and passes the mouse
    /// input to the Y ruler's own event handlers.
    /// </summary>
    public class ValueRulerViewModel : HandledDrawingViewModel
    {
        private readonly ITemplateService _templateService;

        protected override Color BackgroundColor
        {
            get { return _templateService.GetRulerTemplate().BackgroundColor; }
        }

        /// <summary>
        /// Gets the chart's event aggregator.
        /// </summary>
        public IEventAggregator EventAggregator { get; }

        public ValueRulerViewModel(
            IYRulerEventHandlerHolder eventHandlerHolder,
            IFrameHolder frameHolder,
            ITemplateService templateService,
            IValueRulerLayerFactory layerFactory,
            ILogger logger,
            IEventAggregator eventAggregator)
            : base(eventHandlerHolder, frameHolder, layerFactory, logger)
        {
            // Checked early because BackgroundColor reads it on every draw.
            if (templateService == null)
            {
                throw new ArgumentNullException(nameof(templateService));
            }

            _templateService = templateService;
            EventAggregator = eventAggregator;
        }
    }
}
