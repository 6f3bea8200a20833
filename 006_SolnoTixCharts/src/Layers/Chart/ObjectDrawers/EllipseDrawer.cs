/*
 * Renders an ellipse chart shape. The public Draw supplies the ellipse template, and the protected
 * overload receives the resolved fill, border and label settings. It converts the shape to screen
 * coordinates and fills and outlines the ellipse path built from them. It then labels each point
 * and draws the selection marks.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class EllipseDrawer : PolygonDrawer
    {
        public EllipseDrawer(IGdiService gdiService,
                             IModelTracker modelTracker,
                             ITemplateService templateService,
                             IDrawingContext graphics, 
                             IXTransformationService xTransformationService,
                             IYTransformationService yTransformationService)
            : base(gdiService, modelTracker, templateService, graphics, xTransformationService, yTransformationService)
        {
        }

        /// <summary>
        /// Styles this shape from the ellipse entry of the labeled-shape templates.
        /// </summary>
        public override void Draw(ChartShapeBase polygon)
        {
            Draw(polygon, this.Templates.LabeledChartShapes.EllipseTemplate);
        }

        protected override void Draw(ChartShapeBase polygon,
                                     Color brushColor, 
                                     Color borderColor, 
                                     int borderWidth,
                                     DashStyle borderStyle,
                                     bool labelVisibility,
                                     Font labelFont,
                                     System.Drawing.Brush labelBrush)
        {
            // Reuses the screen shape the model already holds; when that is null, the model's
            // points are converted with the two transformation services.
            var screenPolygon = polygon.ScreenShape ?? new ScreenShape(polygon, XTransformationService, YTransformationService);

            var path = screenPolygon.ToEllipsePath();

            // The fill is painted first so the border stroke lies over its edge.
            Graphics.FillPath(GdiService.CreateBrush(brushColor), path);
            Graphics.DrawPath(GdiService.CreatePen(borderColor, borderStyle, borderWidth), path);

            if (labelVisibility)
            {
                var center = screenPolygon.GetCenter();

                // One label per shape point; the center is passed so each label can be placed
                // relative to it.
                foreach (var point in screenPolygon.Points)
                {
                    DrawLabel(point, center, labelFont, labelBrush);
                }
            }
            
            // Drawn last so the selection marks sit above the fill, border and labels.
            DrawSelection(screenPolygon, polygon.IsSelected);
        }
    }
}
