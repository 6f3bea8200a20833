/*
 * Shared base for chart object drawers. It holds the drawing context, GDI helper service and
 * template service, and exposes the chart object templates. It draws selection squares and formats
 * prices with the market's decimal places. Those decimal places are read from the model tracker on
 * first use and cached, as is the format string built from them.
 */
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class DrawerBase
    {
        /// <summary>
        /// With Margin 3, a 6x6 square drawn from point minus 3 is centered on the point.
        /// </summary>
        protected const int SelectionSquareHeight = 6;
        protected const int SelectionSquareWidth = 6;
        protected const int Margin = 3;
        protected static readonly Color SelectionColor = Color.Black;
        private readonly IModelTracker _modelTracker;
        
        protected IGdiService GdiService { get; private set; }
        protected readonly IDrawingContext Graphics;
        protected readonly ITemplateService TemplateService;
        /// <summary>
        /// Cached on first read; a later change to the market's decimal places is not seen by this
        /// instance.
        /// </summary>
        private int? _priceDecimalPlaces;
        private string _priceFormatString;

        protected int PriceDecimalPlaces
        {
            get
            {
                if (!_priceDecimalPlaces.HasValue)
                {
                    _priceDecimalPlaces = _modelTracker.Model.Market.PriceDecimalPlaces;
                }
                return _priceDecimalPlaces.Value;
            }
        }

        /// <summary>
        /// Fetched from the template service on every access, not cached.
        /// </summary>
        protected IChartObjectTemplates Templates
        {
            get { return TemplateService.GetChartObjectTemplates(); }
        }

        public DrawerBase(IDrawingContext graphics, IGdiService gdiService,
            IModelTracker modelTracker, ITemplateService templateService)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            if (gdiService == null)
            {
                throw new ArgumentNullException("gdiService");
            }
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }
            if (templateService == null)
            {
                throw new ArgumentNullException("templateService");
            }

            Graphics = graphics;
            GdiService = gdiService;
            _modelTracker = modelTracker;
            TemplateService = templateService;
        }

        /// <summary>
        /// Builds a fixed-point format once: with 2 decimal places the format is "F2", and 1.5m
        /// becomes "1.50".
        /// </summary>
        protected string ConvertPriceToString(decimal price)
        {
            if (_priceFormatString == null)
            {
                _priceFormatString = "F" + PriceDecimalPlaces;
            }
            return price.ToString(_priceFormatString);
        }

        /// <summary>
        /// The brush is created once per call, and every point gets a square centered on it.
        /// </summary>
        protected void DrawSelectionSquares(params PointF[] points)
        {
            var selectionBrush = GdiService.CreateBrush(SelectionColor);
            foreach (var point in points)
            {
                Graphics.FillRectangle(selectionBrush, point.X - Margin, point.Y - Margin, SelectionSquareWidth, SelectionSquareHeight);
            }
        }
    }
}
