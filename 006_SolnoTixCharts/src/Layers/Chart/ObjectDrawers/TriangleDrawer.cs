/*
 * Draws a triangle chart shape by handing it, together with the triangle template from the labeled
 * chart shape templates, to the polygon drawing of its base class.
 */
using SolnoTix.Algo.Core;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class TriangleDrawer: PolygonDrawer
    {
        /// <summary>
        /// Every dependency, including the drawing context, is passed unchanged to PolygonDrawer,
        /// so each instance draws onto the one context it was built with.
        /// </summary>
        public TriangleDrawer(
            IGdiService gdiService,
            IModelTracker modelTracker,
            ITemplateService templateService,            
            IDrawingContext graphics,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService)
            : base(gdiService, modelTracker, templateService, graphics, xTransformationService, yTransformationService)
        {            
        }

        public override void Draw(ChartShapeBase polygon)
        {
            Draw(polygon, this.Templates.LabeledChartShapes.TriangleTemplate);
        }
    }
}
