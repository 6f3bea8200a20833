/*
 * Renders indicator and trading-system objects onto the shared drawing context: indicator level
 * lines and output primitives, symbol graphics stacked above or below bars, and bar highlights.
 * The constructor checks and stores the services, then builds one BarsCollection and one
 * BarBuilder from the x/y transformation services; both are reused on every call. Draw handles an
 * AlgorithmObjectBase and does nothing unless it has an adapter. DrawObjects handles a
 * TradingSystemObject: its graphics are sorted by location and wrapped once in GraphicData, then
 * every bar in the collection gets its stacked symbols, and each highlight then repaints the bars
 * it marks.
 */
namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    using System;
    using System.Drawing;
    using System.Linq;
    using IxneDor.Collections;
    using IxneDor.Helpers;
    using Charts.Drawing;
    using Charts.ChartObjects.Implementations;
    using Charts.ChartObjects.Constants;
    using Charts.Enums;
    using Charts.Helpers;
    using Charts.Interfaces;
    using Charts.Services.Enums;
    using Charts.Layers.Drawing;
    using Charts.Layers.Drawing.Bars;
    using Algo.Core.Interfaces;
    using Algo.Enums;
    using Algo.Interfaces;

    public class AlgorithmDrawer
    {
        private readonly IDrawingContext _graphics;
        private readonly IGdiService _gdiService;
        private readonly ISizeService _sizeService;
        private readonly IBarService _barService;
        private readonly IYTransformationService _yTransformationService;
        private readonly IXTransformationService _xTransformationService;
        private readonly BarsCollection _barsCollection;
        private readonly IChartTypeService _chartTypeService;
        private readonly IPeriodService _periodService;
        private readonly BarBuilder _barBuilder;
        
        /// <summary>
        /// The period service is read on every access, so a switch to tick period takes effect on
        /// the next highlight draw. Tick periods always build highlight shapes as Lines, whatever
        /// the chart type service holds; other periods use that service's chart type.
        /// </summary>
        private ChartType ChartType => _periodService.GetPeriod() == PeriodType.Tick ? ChartType.Lines : _chartTypeService.ChartType;
        
        public AlgorithmDrawer(IDrawingContext graphics,
            IGdiService gdiService,
            ISizeService sizeService,
            IBarService barService,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            IChartTypeService chartTypeService,
            IPeriodService periodService)
        {
            // Every dependency is checked before any field is assigned, so a null argument throws
            // ArgumentNullException naming the parameter and no drawer is returned.
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            if (gdiService == null)
            {
                throw new ArgumentNullException("gdiService");
            }

            if (sizeService == null)
            {
                throw new ArgumentNullException("sizeService");
            }

            if (barService == null)
            {
                throw new ArgumentNullException("barService");
            }

            if (xTransformationService == null)
            {
                throw new ArgumentNullException("xTransformationService");
            }

            if (yTransformationService == null)
            {
                throw new ArgumentNullException("yTransformationService");
            }

            if (chartTypeService == null)
            {
                throw new ArgumentNullException("chartTypeService");
            }
            
            if (periodService == null)
            {
                throw new ArgumentNullException("periodService");
            }

            _graphics = graphics;
            _gdiService = gdiService;
            _sizeService = sizeService;
            _barService = barService;
            _yTransformationService = yTransformationService;
            _chartTypeService = chartTypeService;
            _periodService = periodService;
            _xTransformationService = xTransformationService;
            // The collection is built from the bar and x-transformation services and yields
            // BarData items with a BarIndex and a Bar. DrawGraphics and DrawHighlights both take
            // their bars from it.
            _barsCollection = new BarsCollection(_barService, _xTransformationService);
            _barBuilder = new BarBuilder(_xTransformationService, _yTransformationService);
        }

        public void Draw(AlgorithmObjectBase indicatorObject, bool drawLevelLines)
        {
            // Without an adapter nothing is drawn, not even the level lines.
            if (!indicatorObject.HasAdapter)
            {
                return;
            }

            // Level lines are drawn before the outputs, so output primitives paint over them.
            if (drawLevelLines)
            {
                DrawLevelLines(indicatorObject);
            }

            DrawOutputs(indicatorObject);
        }

        public void DrawObjects(TradingSystemObject o)
        {
            // Sorting by Location puts graphics that share a location next to each other, and
            // DrawGraphics relies on this for its stacking counter. GraphicData is built once,
            // outside the bar loop, so each graphic's text is measured and its brush created only
            // once rather than once per bar.
            if (o.Adapter.Graphics.IsNotEmpty())
            {
                var graphics = o.Adapter.Graphics
                    .OrderBy(e => e.Location)
                    .Select(e => new GraphicData(e, _graphics, _gdiService))
                    .ToArray();

                foreach (var barInfo in _barsCollection)
                {
                    DrawGraphics(graphics, barInfo);
                }
            }

            if (o.Adapter.Highlights.IsNotEmpty())
            {
                // Each highlight makes its own pass over every bar, so a bar marked by two
                // highlights is repainted twice, and the later highlight wins.
                foreach (var highlight in o.Adapter.Highlights)
                {
                    DrawHighlights(highlight);
                }
            }
        }

        /// <summary>
        /// For each output, the template is looked up by property name and the object turns the
        /// output into screen primitives. An empty result skips the output before any pen or brush
        /// is created. One pen and one brush serve all primitives of the output: lines and curves
        /// get the pen, and every other primitive gets the brush.
        /// </summary>
        private void DrawOutputs(AlgorithmObjectBase indicatorObject)
        {
            foreach (var output in indicatorObject.Outputs)
            {
                var template = indicatorObject.GetOutputTemplate(output.PropertyName);
                var primitives = indicatorObject.CreatePrimitives(output, _xTransformationService, _yTransformationService, _sizeService, _barService);
                
                if (primitives.IsEmpty())
                {
                    continue;
                }

                var pen = _gdiService.CreatePen(template);
                var brush = _gdiService.CreateBrush(template.Color);
               
                foreach (var primitive in primitives)
                {
                    if (primitive is Charts.Drawing.Line ||
                        primitive is Charts.Drawing.Curve)
                    {
                        primitive.Pen = pen;
                    }
                    else
                    {
                        primitive.Brush = brush;
                    }
                    
                    primitive.Draw(_graphics);
                }
            }
        }

        /// <summary>
        /// For each bar where the highlight series is true at BarIndex, the BarBuilder builds the
        /// shapes for that single bar, using the current ChartType. The shapes are coloured with
        /// the highlight's pen and brush and drawn over the bar.
        /// </summary>
        private void DrawHighlights(IHighlight highlight)
        {
            var brush = _gdiService.CreateBrush(highlight.Color);
            var pen = _gdiService.CreatePen(highlight.Color);

            foreach (var barInfo in  _barsCollection)
            {
                if (!highlight.Series[barInfo.BarIndex])
                {
                    continue;
                }

                var shapes = _barBuilder.CreateShapes(ChartType, _barService, barInfo.BarIndex, 1);

                foreach (var shape in shapes)
                {
                    shape.Colour(pen, brush);
                    shape.Draw(_graphics);
                }
            }
        }

        /// <summary>
        /// Stacking: stackIndex counts the earlier symbols already drawn at the same location on
        /// this bar. Symbols whose series is false at this bar are skipped and take no slot.
        /// Because stackLocation starts as Above, the first Above symbol gets index 1 and the first
        /// Below symbol gets index 0.
        /// </summary>
        private void DrawGraphics(GraphicData[] graphics, BarData barInfo)
        {
            int stackIndex = 0;
            var stackLocation = SymbolLocation.Above;
            for (var i = 0; i < graphics.Length; ++i)
            {
                var graphic = graphics[i];
                if (!graphic.Series[barInfo.BarIndex])
                {
                    continue;
                }

                if (stackLocation == graphic.Location)
                {
                    ++stackIndex;
                }
                else
                {
                    stackIndex = 0;
                    stackLocation = graphic.Location;
                }

                // Text is drawn from its top edge. An Above symbol is therefore lifted by one
                // extra height to sit above the bar's high, while index 0 below already starts at
                // the low. For example, with Max at y=100 and a height of 12, two Above symbols
                // land at y=88 and y=76. With Min at y=150, Below symbols land at y=150 and y=162.
                // Any location other than Above is placed below.
                var y = graphic.Location == SymbolLocation.Above ? 
                    (float)_yTransformationService.GetYByValue(barInfo.Bar.Max) - graphic.Size.Height * stackIndex :
                    (float)_yTransformationService.GetYByValue(barInfo.Bar.Min) + graphic.Size.Height * stackIndex;
                // The text is centred on the bar's x, shifted right by one pixel. For example, bar
                // x 50 with text width 10 gives 50 - 5 + 1 = 46.
                var x = _xTransformationService.GetXByIndex(barInfo.BarIndex) - graphic.Size.Width / 2 + 1;

                _graphics.DrawString(graphic.Text, graphic.Font, graphic.Brush, x, y, false);
            }
        }

        private void DrawLevelLines(AlgorithmObjectBase indicatorObject)
        {
            var width = _sizeService.GetWidth();
            foreach (var line in indicatorObject.LevelLineTemplates)
            {
                // The value's y is floored to a whole pixel row, and the line runs across the full
                // width from x=0. Each level line gets its own pen, made from its template.
                var y = Math.Floor(_yTransformationService.GetYByValue(line.Value)).ToInt();
                _graphics.DrawLine(_gdiService.CreatePen(line), 0, y, width, y);
            }
        }
        
        /// <summary>
        /// Caches, for one graphic, everything DrawGraphics needs on each bar: the series that says
        /// which bars show the symbol, its text, font, measured size and brush.
        /// </summary>
        private class GraphicData
        {
            public SymbolLocation Location { get; }

            public string Text { get; }

            public Brush Brush { get; private set; }

            public SizeF Size { get; private set; }

            public Font Font { get; private set; }

            public ITriggerDataSeries Series { get; private set; }

            public GraphicData(IGraphics graphic, IDrawingContext graphics, IGdiService gdi)
            {
                Series = graphic.Series;
                Location = graphic.Location;
                Text = graphic.Symbol.ToText();
                Font = graphic.SymbolSize.ToFont();
                Size = graphics.MeasureString(Text, Font);
                Brush = gdi.CreateBrush(graphic.Color);
            }
        }
    }
}
