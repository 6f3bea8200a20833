/*
 * Draws a rotatable text comment box. It fills the polygon background unless transparent, then
 * draws the rotated text and the border. If the comment has a parent, it draws a connector line to
 * it. When selected, it adds a dashed line to the rotation handle and selection squares. Styles
 * come from the comment when set, otherwise from Templates.Comment. The comment computes its own
 * points, center, rotation and resize handles from the transformation and template services. A
 * ConnectionPointVisitor sent to the parent supplies the connector's endpoints.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class CommentDrawer : DrawerBase
    {
        private readonly IBarService _barService;
        private readonly IPeriodService _periodService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        private readonly ISizeService _sizeService;

        public CommentDrawer(IGdiService gdiService, IModelTracker modelTracker, IBarService barService, IPeriodService periodService,
            ITemplateService templateService, IDrawingContext graphics, IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, ISizeService sizeService)
            : base(graphics, gdiService, modelTracker, templateService)
        {
            if (gdiService == null)
            {
                throw new ArgumentNullException("gdiService");
            }
            if (barService == null)
            {
                throw new ArgumentNullException("barService");
            }
            if (periodService == null)
            {
                throw new ArgumentNullException("periodService");
            }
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

            _barService = barService;
            _periodService = periodService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _sizeService = sizeService;
        }

        /// <summary>
        /// Normalization runs before anything reads comment.Size, which sizes the text rectangle
        /// below; once IsSizeNormalized is set it is skipped.
        /// </summary>
        public void Draw(Comment comment)
        {
            if (!comment.IsSizeNormalized)
            {
                comment.NormalizeSize(Graphics, GdiService, TemplateService);
            }

            var template = Templates.Comment;
            var color = comment.BrushColor ?? template.BrushColor;
            var borderColor = comment.BorderColor ?? template.BorderColor;
            var borderWidth = comment.BorderWidth ?? template.BorderWidth;
            var borderStyle = comment.BorderStyle ?? template.BorderStyle;
            var isTransparent = comment.Transparency ?? template.Transparency;

            var center = comment.GetCenter(_xTransformationService, _yTransformationService, TemplateService);
            var points = comment.GetPoints(_xTransformationService, _yTransformationService, TemplateService);
            var path = GdiService.ToLinePath(points);
            var rotationPoint = comment.GetRotatingPoint(_xTransformationService, _yTransformationService, TemplateService);
            var resizePoint = comment.GetResizePoint(_xTransformationService, _yTransformationService, TemplateService);
            var textAlignment = comment.Alignment ?? template.Alignment;

            // перерасчитывем координаты левого верхнего угла в не повёрнутой системе координат
            var location = points[0];
            // The text is drawn with the whole context rotated by Angle about the origin. The
            // first corner is therefore rotated back by -Angle into that rotated frame, so the
            // rotated drawing lands on the box. At Angle 0 the location is unchanged.
            location = Geometry.RotateToAngle(new PointF(0, 0), location, -comment.Angle);
            // Coordinates are truncated to int; the width and height come from the normalized
            // size.
            var rectangle = new System.Drawing.Rectangle((int)location.X, (int)location.Y, comment.Size.Width, comment.Size.Height);

            var backgroundBrush = GdiService.CreateBrush(color);
            var textBrush = GdiService.CreateBrush(comment.Font ?? template.Font);
            var font = GdiService.CreateFont(comment.Font ?? template.Font);
            var borderPen = GdiService.CreatePen(borderColor, borderStyle, borderWidth);
            var linePen = GdiService.CreatePen(SelectionColor, DashStyle.Dash);

            // Filled before the text and border so both paint over the background.
            if (!isTransparent)
            {
                Graphics.FillPath(backgroundBrush, path);
            }

            // The rotation is undone right after DrawString because the border path, connector and
            // handles use unrotated screen points.
            Graphics.RotateTransformRad(comment.Angle);
            Graphics.DrawString(comment.Text, font, textBrush, rectangle, textAlignment);
            Graphics.RotateTransformRad(-comment.Angle);

            Graphics.DrawPath(borderPen, path);
            if (comment.Parent != null)  // нарисовать связь 
            {
                DrawConnector(borderPen, comment, points);
            }

            // Handles are drawn only for a selected comment.
            if (!comment.IsSelected)
            {
                return;
            }
            // Dashed line in SelectionColor from the center to the rotation handle.
            Graphics.DrawLine(linePen, center, rotationPoint);
            DrawSelectionSquares(center, rotationPoint, resizePoint);
        }

        /// <summary>
        /// The visitor receives the comment's corner points and, through Accept on the parent, sets
        /// Start and End. A line is drawn only when both are set, using the same pen as the border.
        /// </summary>
        private void DrawConnector(Pen borderPen, Comment comment, PointF[] points)
        {
            var visitor = new ConnectionPointVisitor(PriceDecimalPlaces, _barService, _periodService, _sizeService, _xTransformationService, _yTransformationService, TemplateService) { CommentPoints = points };
            comment.Parent.Accept(visitor);
            if (visitor.Start.HasValue && visitor.End.HasValue)
            {
                Graphics.DrawLine(borderPen, visitor.Start.Value.X, visitor.Start.Value.Y, visitor.End.Value.X, visitor.End.Value.Y);
            }
        }
    }
}
