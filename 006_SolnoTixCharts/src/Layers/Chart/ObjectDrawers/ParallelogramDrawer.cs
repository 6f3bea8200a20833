/*
 * Draws parallelogram shapes through PolygonDrawer, taking any style the shape leaves unset from
 * the parallelogram template; PolygonDrawer labels only every other corner of a Parallelogram.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
	public class ParallelogramDrawer : PolygonDrawer
	{
		public ParallelogramDrawer(IGdiService gdiService, IModelTracker modelTracker, ITemplateService templateService, IDrawingContext graphics, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
			: base(gdiService, modelTracker, templateService, graphics, xTransformationService, yTransformationService)
		{
		}

		public override void Draw(ChartShapeBase polygon)
		{
			Draw(polygon, Templates.LabeledChartShapes.ParallelogramTemplate);
		}
	}
}
