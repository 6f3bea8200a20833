/*
 * Draws filled, outlined chart shapes, with optional price labels at their corners and selection
 * handles. Subclasses choose a template in Draw(ChartShapeBase). The template overload takes each
 * style from the shape when it is set and from the template otherwise, then passes them all to the
 * virtual overload. That overload fills and strokes the screen path, labels the points and draws
 * the selection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using IxneDor.Collections;
using SolnoTix.Charts.ChartObjects.Constants;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
	public abstract class PolygonDrawer : DrawerBase
	{
		protected readonly IXTransformationService XTransformationService;
		protected readonly IYTransformationService YTransformationService;

		protected PolygonDrawer(IGdiService gdiService, IModelTracker modelTracker, ITemplateService templateService, IDrawingContext graphics, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
			: base(graphics, gdiService, modelTracker, templateService)
		{
			// modelTracker is checked here as well as being passed on to the base.
			if (modelTracker == null)
			{
				throw new ArgumentNullException("modelTracker");
			}
			if (xTransformationService == null)
			{
				throw new ArgumentNullException("xTransformationService");
			}
			if (yTransformationService == null)
			{
				throw new ArgumentNullException("yTransformationService");
			}

			XTransformationService = xTransformationService;
			YTransformationService = yTransformationService;
		}

		public abstract void Draw(ChartShapeBase polygon);

		protected void Draw(ChartShapeBase polygon, ILabeledChartShapeTemplate template)
		{
			// Each nullable override set on the shape wins over the template. A label font set on
			// the shape is used for both the font and the text brush.
			Color brushColor = (polygon.BrushColor != null) ? polygon.BrushColor.GetValueOrDefault() : template.BrushColor;
			Color borderColor = (polygon.BorderColor != null) ? polygon.BorderColor.GetValueOrDefault() : template.BorderColor;
			int borderWidth = (polygon.BorderWidth != null) ? polygon.BorderWidth.GetValueOrDefault() : template.BorderWidth;
			DashStyle borderStyle = (polygon.BorderStyle != null) ? polygon.BorderStyle.GetValueOrDefault() : template.BorderStyle;
			Font labelFont = GdiService.CreateFont(polygon.LabelFont ?? template.LabelFont);
			Brush labelBrush = GdiService.CreateBrush(polygon.LabelFont ?? template.LabelFont);
			bool labelVisibility = (polygon.LabelVisiblity != null) ? polygon.LabelVisiblity.GetValueOrDefault() : template.LabelVisiblity;
			Draw(polygon, brushColor, borderColor, borderWidth, borderStyle, labelVisibility, labelFont, labelBrush);
		}

		protected virtual void Draw(ChartShapeBase polygon, Color brushColor, Color borderColor, int borderWidth, DashStyle borderStyle, bool labelVisibility, Font labelFont, Brush labelBrush)
		{
			// A ScreenShape the shape already holds is reused; otherwise one is built from the
			// shape and the two transformation services.
			ScreenShape screenShape = polygon.ScreenShape ?? new ScreenShape(polygon, XTransformationService, YTransformationService);
			GraphicsPath path = screenShape.ToPath();
			// The fill comes before the outline, so the border stays visible over the fill.
			Graphics.FillPath(GdiService.CreateBrush(brushColor), path);
			Graphics.DrawPath(GdiService.CreatePen(borderColor, borderStyle, borderWidth), path);
			if (labelVisibility)
			{
				PointF center = screenShape.GetCenter();
				int pointIndex = 0;
				foreach (PointF point in screenShape.Points)
				{
					// For a parallelogram only every other corner is labelled (indexes 0, 2, ...);
					// pointIndex is advanced only in that case, so other shapes label all points.
					if (polygon is Parallelogram && pointIndex++%2 == 1)
					{
						continue;
					}

					DrawLabel(point, center, labelFont, labelBrush);
				}
			}

			DrawSelection(screenShape, polygon.IsSelected);
		}

		protected void DrawSelection(ScreenShape screenShape, bool isChartShapeSelected)
		{
			if (!isChartShapeSelected)
			{
				return;
			}

			// A selected shape gets a dashed line from its centre to the rotating point, squares
			// on both, and a square on every vertex.
			PointF center = screenShape.GetCenter();
			PointF rotatingPoint = screenShape.GetRotatingPoint();
			Graphics.DrawLine(GdiService.CreatePen(SelectionColor, DashStyle.Dash), center, rotatingPoint);
			DrawSelectionSquares(new PointF[]
			{
				center,
				rotatingPoint
			});
			screenShape.Points.ForEach(p => DrawSelectionSquares(new PointF[]
			{
				p
			}));
		}

		protected void DrawLabel(PointF point, PointF center, Font labelFont, Brush labelBrush)
		{
			// Each label shows the price at the corner's screen Y, converted back through the Y
			// transformation and formatted by ConvertPriceToString.
			decimal value = YTransformationService.GetValueByY((decimal)point.Y);
			string text = ConvertPriceToString(value);
			Graphics.DrawString(center, point, text, labelBrush, labelFont, System.Windows.TextAlignment.Left);
		}
	}
}
