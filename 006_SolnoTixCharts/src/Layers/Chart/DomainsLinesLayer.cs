/*
 * Outlines the domain areas as stepped high and low lines. The top edge of each rectangle is drawn
 * with the high-line pen and the bottom edge with the low-line pen, and vertical segments join
 * each rectangle to the next.
 */
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using Rectangle = System.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Chart
{
    public class DomainsLinesLayer : DomainsLayerBase
    {
        private readonly IGdiService _gdiService;

        public DomainsLinesLayer(IGdiService gdiService, IExtremasCalculator calculator, IYTransformationService yTransformationService, ITemplateService templateService) 
        :base(yTransformationService,templateService,calculator)
        {
            _gdiService = gdiService;
        }

        protected override void Draw(IDrawingContext graphics, Rectangle[] areas)
        {
            if (areas.Length == 0)
                return;
            var templates = TemplateService.GetTradeTemplate();
            var lowPen = _gdiService.CreatePen(templates.LowLine.Line);
            var highPen = _gdiService.CreatePen(templates.HighLine.Line);
            for (var index = 0; index < areas.Length; index++)
            {
                var rectangle = areas[index];
                // Right and bottom are the last pixels inside the rectangle; for example, X 10 and
                // Width 20 give 29.
                var xRight = rectangle.X + rectangle.Width - 1;
                var rectBottom = rectangle.Y + rectangle.Height - 1;
                graphics.DrawLine(highPen, rectangle.X, rectangle.Y, xRight, rectangle.Y);
                graphics.DrawLine(lowPen, rectangle.X, rectBottom, xRight, rectBottom);
                // The last rectangle has no successor, so its connectors are skipped. Every other
                // rectangle joins at its right edge to the next rectangle's top and bottom.
                if (index >= areas.Length - 1) continue;
                var nextRect = areas[index + 1];
                graphics.DrawLine(highPen, xRight, rectangle.Y, xRight, nextRect.Y);
                graphics.DrawLine(lowPen, xRight, rectBottom, xRight, nextRect.Y + nextRect.Height - 1);
            }
        }
    }
}
