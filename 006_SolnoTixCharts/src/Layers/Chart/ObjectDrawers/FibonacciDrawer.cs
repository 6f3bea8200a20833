/*
 * Draws Fibonacci retracements, fans, time extensions, arcs, channels and expansions in screen
 * coordinates. Each public method fetches its object's template, and every style value
 * (visibility, color, width, dash style, level value, label font, extension) is taken from the
 * object when set and from the template otherwise. Lines come from the object's GetMinorLine,
 * GetMajorLine and GetAuxiliaryLine, built with the X and Y transformation services, and go to the
 * base Draw. Minor lines always precede the major line, and labels follow the lines they annotate.
 * Arcs are built here as Bezier paths, and rotated labels turn the drawing context and then
 * restore it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class FibonacciDrawer : LineDrawerBase
    {
        public FibonacciDrawer(IGdiService gdiService,
                               IModelTracker modelTracker,
                               IXTransformationService xTransformationService,
                               IYTransformationService yTransformationService,
                               ISizeService sizeService,
                               IDrawingContext graphics,
                               ITemplateService templateService)
            : base(gdiService, modelTracker, xTransformationService, yTransformationService, sizeService, graphics, templateService)
        {
        }

        /// <summary>
        /// Minor levels use the object's or template's extension, but the major line is never
        /// extended; the labels come last so no line covers them.
        /// </summary>
        public void DrawFibonacciRetracement(FibonacciRetracement retracement)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciRetracement;

            DrawMinorLines(retracement, template, retracement.LinesExtending ?? template.LinesExtending);
            DrawMajorLines(retracement, template, LineExtendings.None);
            DrawHorizontalLinearLabels(retracement, template);
        }

        public void DrawFibonacciFan(FibonacciFan fan)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciFan;

            // One boolean sets the extension for both minor and major lines: Right when true, None
            // otherwise.
            var extending = (fan.IsExtendLines ?? template.IsExtendLines) ? LineExtendings.Right : LineExtendings.None;
            DrawMinorLines(fan, template, extending);
            DrawMajorLines(fan, template, extending);

            var percentBrush = GdiService.CreateBrush(fan.LabelFont ?? template.LabelFont);
            var percentFont = GdiService.CreateFont(fan.LabelFont ?? template.LabelFont);

            // Object and template minor lines are both indexed by i, so the template needs at
            // least as many entries as the object or indexing throws.
            for (var i = 0; i < fan.MinorLines.Length; ++i)
            {
                if (fan.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    if (fan.IsLabelsVisible ?? template.IsLabelsVisible)
                    {
                        // The line is only computed when its label will be drawn; DrawMinorLines
                        // has already drawn it.
                        var line = fan.GetMinorLine(i, XTransformationService, YTransformationService, template);

                        var percent = fan.MinorLines[i].Value ?? template.MinorLines[i].Value;
                        // Formats the level with one decimal, a percent sign and a trailing space,
                        // so 61.8 gives "61.8% "; the number follows the current culture's decimal
                        // separator.
                        var percentText = string.Format("{0}% ", percent.ToString(string.Format("F{0}", 1)));
                        var labelHeight = Graphics.MeasureString(percentText, percentFont).Height;

                        // Subtracting half the measured height centers the text on the end point:
                        // a 14-pixel label at Y 200 is drawn from Y 193.
                        var labelPoint = new PointF(line.Point2.X, line.Point2.Y - labelHeight / 2);
                        Graphics.DrawString(percentText, percentFont, percentBrush, labelPoint);
                    }
                }
            }
        }

        /// <summary>
        /// Each visible minor line is drawn unextended and unselected, with an optional vertical
        /// label beside its end. The auxiliary and major lines follow, both in the major style.
        /// </summary>
        public void DrawFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciTimeExtension;

            // These are declared outside the loop because they are reused for the major-line style
            // after it.
            DashStyle style;
            Color color;
            int width;

            var labelBrush = GdiService.CreateBrush(extension.LabelFont ?? template.LabelFont);
            var labelFont = GdiService.CreateFont(extension.LabelFont ?? template.LabelFont);

            for (var i = 0; i < extension.MinorLines.Length; ++i)
            {
                if (extension.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    color = extension.MinorLines[i].Color ?? template.MinorLines[i].Color;
                    width = extension.MinorLines[i].Width ?? template.MinorLines[i].Width;
                    style = extension.MinorLines[i].Style ?? template.MinorLines[i].Style;

                    // This overload also takes the size and template services, unlike the minor
                    // lines of the other objects.
                    var line = extension.GetMinorLine(i, XTransformationService, YTransformationService, SizeService, TemplateService);
                    Draw(line, color, width, style, LineExtendings.None, false);

                    if (extension.IsLabelsVisible ?? template.IsLabelsVisible)
                    {
                        var percent = extension.MinorLines[i].Value ?? template.MinorLines[i].Value;
                        var percentText = string.Format("{0}% ", percent.ToString(string.Format("F{0}", 1)));
                        var labelHeight = Graphics.MeasureString(percentText, labelFont).Height;

                        // The label starts one text height to the right of the line's end point.
                        // Its angle about the origin is then reduced by π/2 to offset the
                        // 90-degree rotation applied next, so the rotated text reads vertically
                        // beside the line.
                        var from = new PointF(line.Point2.X + labelHeight, line.Point2.Y);
                        var center = new PointF(0, 0);
                        var angle = (float)(Geometry.GetAngle(center, from) - System.Math.PI / 2);
                        from = Geometry.SetAngle(center, from, angle);
                        
                        Graphics.RotateTransform(90);
                        Graphics.DrawString(percentText, labelFont, labelBrush, from);
                        // Turning the context back before the next level keeps later lines and
                        // labels in unrotated coordinates.
                        Graphics.RotateTransform(-90);
                    }
                }
            }

            color = extension.MajorLine.Color ?? template.MajorLine.Color;
            width = extension.MajorLine.Width ?? template.MajorLine.Width;
            style = extension.MajorLine.Style ?? template.MajorLine.Style;
            
            // The auxiliary line shares the major style but is never selected; only the major line
            // receives IsSelected.
            var auxiliaryLine = extension.GetAuxiliaryLine(XTransformationService, YTransformationService, SizeService);
            Draw(auxiliaryLine, color, width, style, LineExtendings.None, false);
            var majorLine = extension.GetMajorLine(XTransformationService, YTransformationService, SizeService);
            Draw(majorLine, color, width, style, LineExtendings.None, extension.IsSelected);
        }

        public void DrawFibonacciArc(FibonacciArc arc)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciArc;

            var full = arc.IsFull ?? template.IsFull;
            // Scale is the ratio of each arc's vertical half-axis to its horizontal one. It is
            // computed once and shared by DrawArc and DrawArcLabel, so labels sit on their arcs.
            var scale = (float)arc.GetAbsoluteScale(XTransformationService, YTransformationService, this.PriceDecimalPlaces);
            // Every arc is centered on this line's second point and sized from its first.
            var mainLine = arc.GetMajorLine(XTransformationService, YTransformationService);

            for (var i = 0; i < arc.MinorLines.Length; ++i)
            {
                if (arc.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    var color = arc.MinorLines[i].Color ?? template.MinorLines[i].Color;
                    var width = arc.MinorLines[i].Width ?? template.MinorLines[i].Width;
                    var style = arc.MinorLines[i].Style ?? template.MinorLines[i].Style;
                    var percent = (float)(arc.MinorLines[i].Value ?? template.MinorLines[i].Value);

                    // Minor arcs are drawn before the labels and the major line, so both appear
                    // above them.
                    DrawArc(mainLine, scale, percent, color, width, style, full);
                }
            }

            // When labels are hidden, only the labels are skipped; the major line is drawn either
            // way.
            if (arc.IsLabelsVisible ?? template.IsLabelsVisible)
            {
            var percentBrush = GdiService.CreateBrush(arc.LabelFont ?? template.LabelFont);
            var percentFont = GdiService.CreateFont(arc.LabelFont ?? template.LabelFont);
            
            for (var i = 0; i < arc.MinorLines.Length; ++i)
            {
                if (arc.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    var percent = (float)(arc.MinorLines[i].Value ?? template.MinorLines[i].Value);
                    DrawArcLabel(mainLine, scale, percent, percentFont, percentBrush);
                }
            }
            }

            var mainColor = arc.MajorLine.Color ?? template.MajorLine.Color;
            var mainWidth = arc.MajorLine.Width ?? template.MajorLine.Width;
            var mainStyle = arc.MajorLine.Style ?? template.MajorLine.Style;
            
            // The major line is drawn last, above arcs and labels, and is never extended.
            Draw(mainLine, mainColor, mainWidth, mainStyle, LineExtendings.None, arc.IsSelected);
        }

        public void DrawFibonacciChannel(FibonacciChannel channel)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciChannel;
            // Unlike retracement and expansion, the channel applies its extension to the major
            // line too.
            var extending = channel.LinesExtending ?? template.LinesExtending;
            
            var auxiliaryLine = channel.GetAuxiliaryLine(XTransformationService, YTransformationService);
            DrawMinorLines(channel, template, extending);
            // The auxiliary line is drawn before the major line, in the major style.
            DrawMajorLines(channel, template, extending, auxiliaryLine);
            if (channel.IsSelected)
            {
                // The auxiliary line's second point gets its own selection square, besides
                // whatever the major line's selection draws.
                DrawSelectionSquares(new[] { auxiliaryLine.Point2 });
            }

            if (!(channel.IsLabelsVisible ?? template.IsLabelsVisible))
            {
                // Returns before the font and brush are created; lines and selection squares are
                // already drawn by then.
                return;
            }
            var percentBrush = GdiService.CreateBrush(channel.LabelFont ?? template.LabelFont);
            var percentFont = GdiService.CreateFont(channel.LabelFont ?? template.LabelFont);

            for (var i = 0; i < channel.MinorLines.Length; ++i)
            {
                if (channel.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    var value = (float)(channel.MinorLines[i].Value ?? template.MinorLines[i].Value);
                    var line = channel.GetMinorLine(i, XTransformationService, YTransformationService, template);
                    DrawChannelLabel(percentFont, line, percentBrush, value);
                }
            }
        }

        public void DrawFibonacciExpansion(FibonacciExpansion expansion)
        {
            var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciExpansion;
            var auxiliaryLine = expansion.GetAuxiliaryLine(XTransformationService, YTransformationService);

            DrawMinorLines(expansion, template, expansion.LinesExtending ?? template.LinesExtending);
            // The major and auxiliary lines stay unextended while minor levels use the configured
            // extension.
            DrawMajorLines(expansion, template, LineExtendings.None, auxiliaryLine);
            DrawHorizontalLinearLabels(expansion, template);
            // Selection squares are drawn after the labels, so they sit on top.
            if (expansion.IsSelected)
            {
                DrawSelectionSquares(new[] { auxiliaryLine.Point2 });
            }
        }

        /// <summary>
        /// Draws the optional auxiliary line unextended and unselected, then the major line with
        /// the given extension and the object's selection flag, both in the major-line style.
        /// </summary>
        private void DrawMajorLines(FibonacciLinearObjectBase obj, 
                                    IFibonacciObjectTemplate template,
                                    LineExtendings extending,
                                    Line auxLine = null)
        {
            var color = obj.MajorLine.Color ?? template.MajorLine.Color;
            var width = obj.MajorLine.Width ?? template.MajorLine.Width;
            var style = obj.MajorLine.Style ?? template.MajorLine.Style;

            // Built after the style lookups but drawn only after the auxiliary line, so the major
            // line sits on top.
            var mainLine = obj.GetMajorLine(XTransformationService, YTransformationService);

            if (auxLine != null)
            {
                Draw(auxLine, color, width, style, LineExtendings.None, false);
            }

            Draw(mainLine, color, width, style, extending, obj.IsSelected);
        }

        private void DrawHorizontalLinearLabels(FibonacciHorizontalLinearObjectBase obj, 
                                                IFibonacciHorizontalLinearObjectTemplate template)
        {
            // The line extension here only decides each label's vertical offset; the percent and
            // price settings decide what each side shows.
            var extending = obj.LinesExtending ?? template.LinesExtending;
            var percentExtending = obj.PercentsExtending ?? template.PercentsExtending;
            var priceExtending = obj.PricesExtending ?? template.PricesExtending;

            // Font and brush are created once and shared by every level's label.
            var percentBrush = GdiService.CreateBrush(obj.LabelFont ?? template.LabelFont);
            var percentFont = GdiService.CreateFont(obj.LabelFont ?? template.LabelFont);

            for (var i = 0; i < obj.MinorLines.Length; ++i)
            {
                if (obj.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    var line = obj.GetMinorLine(i, XTransformationService, YTransformationService, template);

                    var percent = obj.MinorLines[i].Value ?? template.MinorLines[i].Value;
                    DrawHorizontalLinearLabel(line,
                                              percent,
                                              percentFont,
                                              percentBrush,
                                              percentExtending,
                                              priceExtending,
                                              extending);
                }
            }
        }



        /// <summary>
        /// Draws each visible minor level in its own style with the given extension and no
        /// selection.
        /// </summary>
        private void DrawMinorLines(FibonacciLinearObjectBase obj, 
                                    IFibonacciObjectTemplate template,
                                    LineExtendings extending)
        {
            for (var i = 0; i < obj.MinorLines.Length; ++i)
            {
                if (obj.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
                {
                    var color = obj.MinorLines[i].Color ?? template.MinorLines[i].Color;
                    var width = obj.MinorLines[i].Width ?? template.MinorLines[i].Width;
                    var style = obj.MinorLines[i].Style ?? template.MinorLines[i].Style;

                    var line = obj.GetMinorLine(i, XTransformationService, YTransformationService, template);
                    Draw(line, color, width, style, extending, false);
                }
            }
        }

        private void DrawArcLabel(Line line, float scale, float percent, Font font, Brush brush)
        {
            // The Point2-to-Point1 vector is scaled to the level, exactly as in DrawArc.
            var xPart = (line.Point1.X - line.Point2.X) * percent / 100;
            var yPart = (line.Point1.Y - line.Point2.Y) * percent / 100;
            var yPartSign = yPart < 0 ? 1 : -1;
            // This equals DrawArc's halfHeight: sqrt(x²s² + y²) = s·sqrt(x² + y²/s²), with the
            // same sign rule, so the label is anchored at the arc's apex.
            var yPartValue = (float)System.Math.Sqrt(xPart * xPart * scale * scale + yPart * yPart) * yPartSign;

            var percentText = string.Format("{0}% ", percent.ToString(string.Format("F{0}", 1)));

            // When yPart < 0 the apex lies above the center and the text is raised by its height
            // to sit above it; otherwise the apex lies below and the text hangs beneath it.
            var yOffset = yPart < 0 ? Graphics.MeasureString(percentText, font).Height : 0;
            // Half the text width is subtracted below to center the label on the apex.
            var xOffset = Graphics.MeasureString(percentText, font).Width / 2;

            var labelPoint = new PointF(line.Point2.X - xOffset,
                                        line.Point2.Y - yPartValue - yOffset);

            Graphics.DrawString(percentText, font, brush, labelPoint);
        }

        /// <summary>
        /// Draws an ellipse centered on Point2 with half-axes a = halfWidth and a·scale. It passes
        /// through the point percent of the way from Point2 to Point1, because (x/a)² + (y/(a·s))²
        /// = (x² + y²/s²)/a² = 1.
        /// </summary>
        private void DrawArc(Line line, float scale, float percent, Color color, int width, DashStyle style, bool isFull)
        {
            
            var xPartValue = (line.Point1.X - line.Point2.X) * percent / 100;
            var yPartValue = (line.Point1.Y - line.Point2.Y) * percent / 100;

            // Example: Point1 (100,50), Point2 (200,150), percent 50 and scale 1 give parts
            // (−50,−50), so halfWidth = sqrt(2500 + 2500) ≈ 70.7.
            var halfWidth = (float)System.Math.Sqrt(xPartValue * xPartValue + yPartValue * yPartValue / (scale * scale));
            // Positive when Point1 has the smaller Y, so the top point at Point2.Y − halfHeight
            // lies on Point1's side. In the example the apex is at Y ≈ 79.3.
            var halfHeight = halfWidth * scale * (yPartValue < 0 ? 1 : -1);

            var left = new PointF(line.Point2.X - halfWidth, line.Point2.Y);
            var top = new PointF(line.Point2.X, line.Point2.Y - halfHeight);
            var right = new PointF(line.Point2.X + halfWidth, line.Point2.Y);

            var boundLeftTop = new PointF(line.Point2.X - halfWidth, line.Point2.Y - halfHeight);
            var boundTopRight = new PointF(line.Point2.X + halfWidth, line.Point2.Y - halfHeight);
            
            // Each quarter curve's control points come from an axis point and the bounding-box
            // corner between it and the next axis point.
            var pointLeftLeftTopBezier = Geometry.GetEllipseBezierPoint(left, boundLeftTop);
            var pointLeftTopLeftTopBezier = Geometry.GetEllipseBezierPoint(top, boundLeftTop);
            var pointTopRightTopRightBezier = Geometry.GetEllipseBezierPoint(top, boundTopRight);
            var pointRightTopRightTopBezier = Geometry.GetEllipseBezierPoint(right, boundTopRight);

            var path = new GraphicsPath();
            
            path.StartFigure();
            // Point.Truncate drops the fractional part, so every curve point falls on a whole
            // pixel.
            path.AddBeziers(new[] { Point.Truncate(left),
                                    Point.Truncate(pointLeftLeftTopBezier), 
                                    Point.Truncate(pointLeftTopLeftTopBezier),
                                    Point.Truncate(top) });

            path.AddBeziers(new[] { Point.Truncate(top),  
                                    Point.Truncate(pointTopRightTopRightBezier),
                                    Point.Truncate(pointRightTopRightTopBezier),
                                    Point.Truncate(right) });

            // Without isFull only the half from left over top to right is drawn; the full case
            // adds right, bottom and left and closes the ellipse.
            if (isFull)
            {
                var bottom = new PointF(line.Point2.X, line.Point2.Y + halfHeight);

                var boundRightBottom = new PointF(line.Point2.X + halfWidth, line.Point2.Y + halfHeight);
                var boundBottomLeft = new PointF(line.Point2.X - halfWidth, line.Point2.Y + halfHeight);

                var pointRightRightBottomBezier = Geometry.GetEllipseBezierPoint(right, boundRightBottom);
                var pointBottomRightBottomBezier = Geometry.GetEllipseBezierPoint(bottom, boundRightBottom);
                var pointBottomLeftBottomBezier = Geometry.GetEllipseBezierPoint(bottom, boundBottomLeft);
                var pointLeftLeftBottomBezier = Geometry.GetEllipseBezierPoint(left, boundBottomLeft);

                path.AddBeziers(new[] {  Point.Truncate(right),  
                                         Point.Truncate(pointRightRightBottomBezier), 
                                         Point.Truncate(pointBottomRightBottomBezier),
                                         Point.Truncate(bottom)});

                path.AddBeziers(new[] {  Point.Truncate(bottom),  
                                         Point.Truncate(pointBottomLeftBottomBezier), 
                                         Point.Truncate(pointLeftLeftBottomBezier),
                                         Point.Truncate(left)});
            }
            // This pen is created here rather than by GdiService and is disposed as soon as the
            // path is stroked.
            using (var pen = new Pen(color, (float)width) { DashStyle = style })
            {
                Graphics.DrawPath(pen, path);
            }
        }

        private void DrawHorizontalLinearLabel(Line line, 
                                               double percent, 
                                               Font labelFont, 
                                               Brush labelBrush,
                                               LineExtendings percentsExtending,
                                               LineExtendings pricesExtending,
                                               LineExtendings linesExtendings)
        {
            var percentText = string.Format("{0}% ", percent.ToString(string.Format("F{0}", 1)));
            // The price is read back from the Y of the line's first point, which both labels also
            // use for their vertical position.
            var fibPrice = YTransformationService.GetValueByY((decimal)line.Point1.Y);
            // The price is wrapped in parentheses with a trailing space, so it can follow the
            // percent text directly.
            var priceText = string.Format("({0}) ", ConvertPriceToString(fibPrice));

            // Each part is included when its setting is Left or LeftRight. For example, percents
            // LeftRight and prices Right give "61.8% " on the left and "61.8% (price) " on the
            // right.
            var leftLabel = (percentsExtending == LineExtendings.Left || percentsExtending == LineExtendings.LeftRight ? percentText : string.Empty) 
                + ((pricesExtending == LineExtendings.Left || pricesExtending == LineExtendings.LeftRight) ? priceText : string.Empty);

            var leftLabelHeight = Graphics.MeasureString(leftLabel, labelFont).Height;

            // If the line extends left, the label rises by its full height to clear the line.
            // Otherwise it rises by half, centering it on the line's level.
            var leftLabelYShift = (linesExtendings == LineExtendings.Left || linesExtendings == LineExtendings.LeftRight) ? leftLabelHeight : leftLabelHeight / 2;
            var leftLabelWidth = Graphics.MeasureString(leftLabel, labelFont).Width;

            // Subtracting the width makes the text end at the line's first point.
            var leftLabelPoint = new PointF(line.Point1.X - leftLabelWidth, 
                                            line.Point1.Y - leftLabelYShift);

            Graphics.DrawString(leftLabel, 
                                labelFont, 
                                labelBrush,
                                leftLabelPoint);

            var rightLabel = (percentsExtending == LineExtendings.Right || percentsExtending == LineExtendings.LeftRight ? percentText : string.Empty)
                + ((pricesExtending == LineExtendings.Right || pricesExtending == LineExtendings.LeftRight) ? priceText : string.Empty);

            // The same variables are reused for the right label under the same rule, now checking
            // Right or LeftRight.
            leftLabelHeight = Graphics.MeasureString(rightLabel, labelFont).Height;
            leftLabelYShift = (linesExtendings == LineExtendings.Right || linesExtendings == LineExtendings.LeftRight) ? leftLabelHeight : leftLabelHeight / 2;

            // The right label starts at the line's second point; its width is not needed.
            var rightLabelPoint = new PointF(line.Point2.X, line.Point1.Y - leftLabelYShift);

            Graphics.DrawString(rightLabel,
                                labelFont,
                                labelBrush,
                                rightLabelPoint);
        }

        private void DrawChannelLabel(Font font, Line line, Brush brush, float percent)
        {
            var percentText = string.Format("{0}% ", percent.ToString(string.Format("F{0}", 1)));

            // The label is laid along the minor line at this angle.
            var angle = line.Angle;

            var percentSize = Graphics.MeasureString(percentText, font);

            // The point lies one text height from the line's first point at the line's angle less
            // π/2, so it is offset perpendicular to the line.
            var normalPoint = Geometry.SetAngle(new PointF(line.X1, line.Y1),
                                                new PointF(line.X1 + percentSize.Height, line.Y1), angle - System.Math.PI / 2);

            // It is turned by −angle about the origin so that, after the context is rotated by
            // angle, the text lands at the offset point.
            var prepativePoint = Geometry.RotateToAngle(new PointF(0f, 0f),
                                                        normalPoint, -angle);

            // The context is rotated by the line's angle in degrees so the string runs along the
            // line.
            Graphics.RotateTransform((float)Geometry.RadToDegree(angle));

            Graphics.DrawString(percentText, font, brush, prepativePoint);

            // Rotating back by the same amount leaves the context unrotated for the next level.
            Graphics.RotateTransform(-(float)Geometry.RadToDegree(angle));
        }
    }
}
