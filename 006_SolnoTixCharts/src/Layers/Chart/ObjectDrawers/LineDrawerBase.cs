/*
 * Base class for drawers of straight chart lines. It keeps the X and Y transformation services and
 * the size service for subclasses. Its Draw extends a copy of a line across the drawing area, by
 * the requested extending mode, before stroking it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
	public class LineDrawerBase : DrawerBase
	{
		protected IXTransformationService XTransformationService { get; private set; }
		protected IYTransformationService YTransformationService { get; private set; }
		protected ISizeService SizeService { get; private set; }

		public LineDrawerBase(IGdiService gdiService, IModelTracker modelTracker, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService, IDrawingContext graphics, ITemplateService templateService)
			: base(graphics, gdiService, modelTracker, templateService)
		{
			if (xTransformationService == null)
			{
				throw new ArgumentNullException("xTransformationService");
			}
			if (yTransformationService == null)
			{
				throw new ArgumentNullException("yTransformationService");
			}
			if (sizeService == null)
			{
				throw new ArgumentNullException("sizeService");
			}

			XTransformationService = xTransformationService;
			YTransformationService = yTransformationService;
			SizeService = sizeService;
		}

		protected void Draw(Line line, Color color, int width, DashStyle style, LineExtendings extending, bool isSelected)
		{
			int width2 = SizeService.GetWidth();
			int height = SizeService.GetHeight();

			// Extension works on the copy line2, sized by the surface width and height, and the
			// caller's line keeps its endpoints. The selection squares go on those unextended
			// endpoints.
			Line line2 = new Line(line.Point1, line.Point2);
			LineExtension.Extend(line2, extending, width2, height);
			// The pen is created here and disposed by the using block once the line and any
			// selection squares are drawn.
			using (Pen pen = new Pen(color, width)
			{
				DashStyle = style
			})
			{
				Graphics.DrawLine(pen, line2.X1, line2.Y1, line2.X2, line2.Y2);
				if (isSelected)
				{
					DrawSelectionSquares(new PointF[]
					{
						line.Point1,
						line.Point2
					});
				}
			}
		}
	}
}
