/*
 * Draws the chart's bar shapes. On each Draw it fetches the current shapes from the model tracker
 * and marks the one whose Bar equals the model's selected bar. It then colors each shape with a
 * painter built from the bar templates and the chart type, and draws it. The shapes from the last
 * Draw are kept so that GetBarShape can hit-test a screen point against them. The first Draw also
 * publishes a Prism event, once.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Bars;
using Prism.Events;
using System.Linq;
using System.Windows;

namespace SolnoTix.Charts.Layers.Chart
{
    public class CandlesLayer : ICandlesLayer
    {
        /// <summary>
        /// Assigned only in Draw, so it is null until the first Draw; GetBarShape guards for that
        /// with a null-conditional.
        /// </summary>
        private BarShape[] _barShapes;
        private readonly IGdiService _gdiService;
        private readonly ITemplateService _templateService;
        private readonly IChartTypeService _chartTypeService;
        private readonly IModelTracker _modelTracker;
        private readonly IXTransformationService _xTransformationService;
        private readonly DrawCandlesLayerEvent _drawCandlesLayerEvent;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly IBarService _barService;
        /// <summary>
        /// Cleared right after the first publish, so later draws publish nothing.
        /// </summary>
        private bool _isFirstTimeDrawEvent = true;

        /// <summary>
        /// Read on every Draw, so a change of chart type shows on the next redraw.
        /// </summary>
        private ChartType ChartType
        {
            get { return _chartTypeService.ChartType; }
        }

        public CandlesLayer(IGdiService gdiService, IBarService barService, ITemplateService templateService, IXTransformationService xTransformationService,
            IChartTypeService chartTypeService, IModelTracker modelTracker, IDisplaySettingsService displaySettingsService, IEventAggregator eventAggregator)
        {
            _gdiService = gdiService;
            _barService = barService;
            _templateService = templateService;
            _chartTypeService = chartTypeService;
            _modelTracker = modelTracker;
            _xTransformationService = xTransformationService;
            _displaySettingsService = displaySettingsService;
            _drawCandlesLayerEvent = eventAggregator.GetEvent<DrawCandlesLayerEvent>();
        }

        public void Draw(IDrawingContext graphics)
        {
           _barShapes = _modelTracker.GetBarShapes();
            var selectedBar = _modelTracker.Model.SelectedBar;

            var painter = Painter.CreatePainter(_templateService.GetBarTemplates(), _gdiService, ChartType);
            foreach (var barShape in _barShapes)
            {
                // The loop only ever sets IsSelected to true; it never clears it on shapes that no
                // longer match.
                if (selectedBar != null && barShape.Bar == selectedBar)
                {
                    barShape.IsSelected = true;
                }

                // Colorize runs before Draw so the shape is drawn with the colors the painter
                // assigns.
                painter.Colorize(barShape);
                barShape.Draw(graphics);
                // The argument does not depend on the shape: it is the X transformation's end item
                // index plus one, e.g. end index 199 requests 200.
                _modelTracker.RequestBarHistory(_xTransformationService.GetEndItemIndex() + 1);
            }
            if (_isFirstTimeDrawEvent)
            {
                // Publishes true, since the flag is still set at this point.
                _drawCandlesLayerEvent.Publish(_isFirstTimeDrawEvent);
                _isFirstTimeDrawEvent = false;
            }
        }

        /// <summary>
        /// Returns the first shape from the last Draw whose InBound accepts the point, or null when
        /// none does or Draw has not run yet.
        /// </summary>
        public BarShape GetBarShape(Point point)
        {
            return _barShapes?.FirstOrDefault(b => b.InBound(point));
        }
    }
}
