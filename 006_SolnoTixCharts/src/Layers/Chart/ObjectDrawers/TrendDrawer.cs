/*
 * Draws trend bands for a trading system object. For each trend, runs of true values in its series
 * within the visible index window become rectangles 20 pixels high near the chart top. Each band
 * is filled solidly, outlined, or hatched according to the trend's pattern, then labelled with the
 * trend's symbol centred in it. DrawVerticalLines separately draws a full-height line at the left
 * edge of each band for trends that request it. Both public methods store their arguments in
 * fields read by the private helpers, so those fields hold whatever the most recent call passed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using SolnoTix;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Constants;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;
using Rectangle = System.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    internal class TrendDrawer
    {
        /// <summary>
        /// Band height in pixels; bands start at y 1, so each band covers rows 1 to 20.
        /// </summary>
        private const int Height = 20;

        private static readonly Font DrawingFont = SymbolConstants.ToFont(SymbolSize.Small);

        private readonly IGdiService _gdiService;
        private readonly IXTransformationService _xTransformationService;

        private IDrawingContext _graphics;
        /// <summary>
        /// Set only by DrawVerticalLines, the one path that reaches DrawLines, the only reader of
        /// this field.
        /// </summary>
        private ISizeService _chartSizeService;

        public TrendDrawer(IGdiService gdiService, IXTransformationService xTransformationService)
        {
            if (gdiService == null)
                throw new ArgumentNullException(nameof(gdiService));
            if (xTransformationService == null)
                throw new ArgumentNullException(nameof(xTransformationService));

            _gdiService = gdiService;
            _xTransformationService = xTransformationService;
        }

        public void DrawVerticalLines([NotNull] IDrawingContext graphics, [NotNull] TradingSystemObject obj, [NotNull] ISizeService chartSizeService)
        {
            _chartSizeService = chartSizeService;

            _graphics = graphics;
            var trends = obj.Adapter.Trends;
            foreach (var trend in trends)
            {
                if (trend.ShowVerticalLines)
                    DrawLines(trend);
            }
        }

        public void Draw([NotNull] IDrawingContext graphics, [NotNull] TradingSystemObject obj)
        {
            _graphics = graphics;
            var trends = obj.Adapter.Trends;
            foreach (var trend in trends)
            {
                Draw(trend);
            }
        }

        private void DrawLines([NotNull] ITrend trend)
        {
            // A trend without a series contributes no band and no line.
            if (trend.Series == null)
                return;            

            var sections = CreateSections(trend);
            if (sections.Count == 0)
                return;
            var h = _chartSizeService.GetHeight();
            var pen = _gdiService.CreatePen(trend.BackgroundColor);
            foreach (var section in sections)
            {
                // Each line is drawn one pixel left of the band's left edge and runs from y 0 to
                // the chart height.
                var x = section.Left - 1;
                _graphics.DrawLine(pen, x, 0, x, h);
            }
        }

        private void Draw([NotNull] ITrend trend)
        {
            if (trend.Series == null)
                return;

            var sections = CreateSections(trend);
            if (sections.Count == 0)
                return;

            // None fills solidly and Outline draws only borders. Every other pattern is hatched
            // over a transparent background and then given a silver border; ToHatchStyle throws
            // for patterns it does not map.
            if (trend.Pattern == FillPattern.None)
                _graphics.FillRectangles(_gdiService.CreateBrush(trend.BackgroundColor), sections.ToArray());
            else if (trend.Pattern == FillPattern.Outline)
                _graphics.DrawRectangles(_gdiService.CreatePen(trend.BackgroundColor), sections.ToArray());
            else
            {
                var color = trend.BackgroundColor.ToColor();
                // The hatch brush is created here, so the using block disposes it once the fill is
                // done.
                using (var brush = new HatchBrush(trend.Pattern.ToHatchStyle(), color, Color.Transparent))
                {
                    _graphics.FillRectangles(brush, sections.ToArray());
                }
                _graphics.DrawRectangles(_gdiService.CreatePen(Color.Silver), sections.ToArray());
            }

            DrawSymbols(trend, sections);
        }

        private void DrawSymbols([NotNull] ITrend trend, [NotNull] IEnumerable<Rectangle> sections)
        {
            var symbol = SymbolHelper.ToText(trend.Symbol);
            var size = _graphics.MeasureString(symbol, DrawingFont);
            var brush = _gdiService.CreateBrush(trend.SymbolColor);

            foreach (var section in sections)
            {
                // Centres the symbol text in the band: a band at Left 100 and Width 40 with text
                // 10 wide puts the text at x 115. The text y is fixed at 3.
                var x = section.Left + section.Width / 2 - size.Width / 2;
                _graphics.DrawString(symbol, DrawingFont, brush, x, 3, false);
            }
        }

        [NotNull]
        private List<Rectangle> CreateSections([NotNull] ITrend trend)
        {
            // Scans the visible indices clamped to the series: a run opens at the first true value
            // and closes at the index before the next false. With indices 5 to 9 holding T T F T
            // T, it yields sections for 5 to 6 and 8 to 9.
            var first = 0;
            var started = false;
            var result = new List<Rectangle>();
            var firstIndex = Math.Max(_xTransformationService.GetStartItemIndex(), 0);
            var lastIndex = Math.Min(trend.Series.Count - 1, _xTransformationService.GetEndItemIndex());

            for (var i = firstIndex; i <= lastIndex; i++)
            {
                if (trend.Series[i])
                {
                    if (!started)
                    {
                        first = i;
                        started = true;
                    }
                }
                else if (started)
                {
                    started = false;
                    result.Add(CreateSection(first, i - 1));
                }
            }

            // A run still open at the end of the window is closed at the last visible index, so
            // bands reaching the window edge are kept.
            if (started)
                result.Add(CreateSection(first, lastIndex));

            return result;
        }

        private Rectangle CreateSection(int start, int end)
        {
            // The start moves one index earlier but never before the window start: a run from 8 to
            // 9 in a window starting at 5 is measured from 7.
            start = Math.Max(_xTransformationService.GetStartItemIndex(), start - 1);
            var x = _xTransformationService.GetXByIndex(start);
            var x2 = _xTransformationService.GetXByIndex(end);
            // The left edge is the end index's x, and the width is x(start) minus x(end). The band
            // therefore has positive width only when a lower index maps to a larger x.
            return new Rectangle(x2, 1, x - x2, Height);
        }
    }
}
