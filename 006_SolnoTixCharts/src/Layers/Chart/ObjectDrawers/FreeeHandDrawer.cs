/*
 * Draws a freehand chart object as a smooth curve through its points, converted to screen
 * coordinates. The pen uses the object's color, style and width, falling back to
 * Templates.ChartLines.FreeHand. When the object is selected, selection squares mark the four
 * corners of its screen rectangle.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    internal class FreeeHandDrawer : DrawerBase
    {
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;

        public FreeeHandDrawer(IDrawingContext graphics, IGdiService gdiService, IModelTracker modelTracker, ITemplateService templateService, IXTransformationService xTransformationService, IYTransformationService yTransformationService) 
            : base(graphics, gdiService, modelTracker, templateService)
        {
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
        }

        public void Draw(FreeHand obj)
        {
            var template = Templates.ChartLines.FreeHand;
            var pen = GdiService.CreatePen(obj.Color ?? template.Color, obj.Style ?? template.Style, obj.Width ?? template.Width);
            var points = obj.Points.Select(chartPoint => chartPoint.ToPoint(_xTransformationService, _yTransformationService)).ToArray();

            // A curve needs at least two points; with zero or one no curve is drawn, but the
            // selection squares still can be.
            if (points.Count() > 1)
            {
                Graphics.DrawCurve(pen, points);
            }

            if (obj.IsSelected)
            {
                // Corners in order: location, location plus width, location plus height, and
                // location plus both.
                var rectangle = obj.GetRect(_xTransformationService, _yTransformationService);
                var selectionPoints = new PointF[] { rectangle.Location, new Point(rectangle.Location.X + rectangle.Width, rectangle.Location.Y),
                    new Point( rectangle.Location.X, rectangle.Location.Y + rectangle.Height), new Point( rectangle.Location.X + rectangle.Width, rectangle.Location.Y + rectangle.Height) };
                DrawSelectionSquares(selectionPoints);
            }
        }
    }
}
