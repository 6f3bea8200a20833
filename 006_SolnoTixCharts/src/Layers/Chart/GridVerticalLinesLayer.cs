/*
 * Draws vertical grid lines, one for each mark returned by the injected mark calculator, each
 * spanning the full chart height. A single pen built from the grid-lines template is shared by all
 * lines in one Draw call. The template itself is fetched again on every call through the
 * GridLinesTemplate property.
 */
using System;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Dates;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Layers.Chart
{
    public class GridVerticalLinesLayer : ILayer
    {
        private readonly IGdiService _gdiService;
        private readonly ITemplateService _templateService;
        private readonly ISizeService _chartSizeService;
        private readonly IMarkCalculator _calculator;

        private ILineTemplate GridLinesTemplate
        {
            get
            {
                return _templateService.GetGridLinesTemplate();
            }
        }

        public GridVerticalLinesLayer(IGdiService gdiService, ITemplateService templateService, ISizeService chartSizeService,
            IMarkCalculator calculator)
        {
            _gdiService = gdiService;
            _templateService = templateService;
            _chartSizeService = chartSizeService;
            _calculator = calculator;
        }

        public void Draw(IDrawingContext graphics)
        {
            var gridLinesPen = _gdiService.CreatePen(GridLinesTemplate);

            foreach (var mark in this._calculator.GetMarks())
            {
                // Mark X is fractional, so it is rounded to a whole pixel: 12.5 becomes 13, 12.4
                // becomes 12 and -2.5 becomes -3.
                var x = (int)Math.Round(mark.X, MidpointRounding.AwayFromZero);

                // Each line runs from y 0 down to the height from the size service, which is
                // queried again for every mark.
                graphics.DrawLine(gridLinesPen, x, 0, x, this._chartSizeService.GetHeight());
            }
        }
    }
}
