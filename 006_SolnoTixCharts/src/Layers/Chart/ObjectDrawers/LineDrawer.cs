/*
 * Draws horizontal and vertical chart lines, trend lines, angle-based trend lines and equidistant
 * channels. Each method fills unset colour, width, style and extending from Templates, maps prices
 * and dates to screen coordinates, and hands the screen line to LineDrawerBase.Draw. Horizontal
 * and vertical lines pass false for selection and draw their own three selection squares. Trend
 * lines can also write price labels next to their end points, placed from the float points that
 * the private Draw returns.
 */
namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using IxneDor.Computation;
    using Charts.Drawing;
    using Charts.ChartObjects.Implementations;
    using Charts.ChartObjects.Implementations.Enums;
    using Charts.ChartObjects.Visitors.Helpers;
    using Charts.Interfaces;
    using Charts.Templates.Interfaces;
    using Line = Charts.ChartObjects.Visitors.Helpers.Line;

    public class LineDrawer : LineDrawerBase
    {
        public LineDrawer(IGdiService gdiService, IModelTracker modelTracker,
            IXTransformationService xTransformationService, 
            IYTransformationService yTransformationService, 
            ISizeService sizeService, IDrawingContext graphics, 
            ITemplateService templateService)
            : base(gdiService, modelTracker, xTransformationService, yTransformationService, sizeService,graphics, templateService)
        {
        }

        public void Draw(HorizontalLine line)
        {
            // A horizontal line spans the full width at the value's y. It is never extended, and
            // its selection squares sit 3 px in from each edge and at the middle; a width of 800
            // gives x = 3, 400 and 797.
            var y = (float)YTransformationService.GetYByValue(line.Value);
            var width = SizeService.GetWidth();

            var color = line.Color ?? Templates.ChartLines.HorizontalLine.Color;
            var lineWidth = line.Width ?? Templates.ChartLines.HorizontalLine.Width;
            var style = line.Style ?? Templates.ChartLines.HorizontalLine.Style;

            var screenLine = new Line(0, y, width, y);

            Draw(screenLine, color, lineWidth, style, LineExtendings.None, false);

            if (!line.IsSelected)
            {
                return;
            }

            var x1 = width / 2;
            DrawSelectionSquares(new[]
            {
                new PointF(3, y),
                new PointF(x1, y),
                new PointF(width - 3, y)
            });
        }

        public void Draw(VerticalLine line)
        {
            // A vertical line spans the full height at the date's screen x. Its middle square uses
            // height * 0.5 truncated to int; a height of 401 gives squares at y = 3, 200 and 398.
            var x = XTransformationService.GetScreenXByDate(line.Date);
            var height = SizeService.GetHeight();

            var color = line.Color ?? Templates.ChartLines.VerticalLine.Color;
            var width = line.Width ?? Templates.ChartLines.VerticalLine.Width;
            var style = line.Style ?? Templates.ChartLines.VerticalLine.Style;

            var screenLine = new Line(x, 0, x, height);

            Draw(screenLine, color, width, style, LineExtendings.None, false);

            if (!line.IsSelected)
            {
                return;
            }

            var y1 = height * 0.5;
            DrawSelectionSquares(new PointF[]
            {
                new Point(x, 3),
                new Point(x, (int)y1),
                new Point(x, height - 3)
            });
        }

        public void Draw(TrendLine line)
        {
            var template = Templates.ChartLines.TrendLine;
            var lineExtending = line.LineExtending ?? template.LineExtending;
            var showAbsoluteChange = line.IsAbsoluteChangeLabelVisible ?? template.AbsoluteChangeLabelVisiblity;
            var showPercentChange = line.IsPercentChangeLabelVisible ?? template.PercentChangeLabelVisiblity;
            var showValues = line.IsStartEndLabelVisible ?? template.StartEndLabelVisiblity;

            // The returned array holds the untruncated start and end screen points. Labels are
            // aligned relative to their centre, and nothing more is drawn when all three labels
            // are hidden.
            var locations = Draw(line, lineExtending, template);

            if (!showAbsoluteChange && !showPercentChange && !showValues)
            {
                return;
            }

            var location = locations.GetCenter();

            var fontTemplate = line.LabelFont ?? template.LabelFont;
            var font = GdiService.CreateFont(fontTemplate);
            var brush = GdiService.CreateBrush(fontTemplate);
            var sb = new StringBuilder();

            // Both prices are rounded to PriceDecimalPlaces before subtracting, so the change
            // agrees with the shown values. For example, 1.23456 and 1.23001 at 4 places give
            // 1.2346 - 1.2300 = 0.0046.
            var diff = decimal.Round(line.EndPoint.Value, PriceDecimalPlaces) - decimal.Round(line.StartPoint.Value, PriceDecimalPlaces);

            if (showValues)
            {
                // The start value is drawn alone, left-aligned at the start point. The end value
                // and the change lines collect in sb and are drawn right-aligned at the end point.
                Graphics.DrawString(location, locations[0], ConvertPriceToString(line.StartPoint.Value), brush, font, System.Windows.TextAlignment.Left);
                sb.AppendLine(ConvertPriceToString(line.EndPoint.Value));
            }

            if (showAbsoluteChange)
            {
                sb.AppendLine(ConvertPriceToString(diff));
            }

            if (showPercentChange)
            {
                // The "P" format multiplies by 100 and shows two decimals with the culture's
                // percent sign, so 0.05 shows as 5.00. The divisor is the unrounded start value.
                sb.AppendLine((diff / line.StartPoint.Value).ToString("P"));
            }

            Graphics.DrawString(location, locations[1], sb.ToString(), brush, font, System.Windows.TextAlignment.Right);
        }

        /// <summary>
        /// This works like the TrendLine overload, but the start value and the angle go into
        /// sbValues, drawn right-aligned at the start point, while the end value and changes go
        /// into sb at the end point. Each block is drawn only if it has text, and the reference
        /// line that follows is drawn even when every label is hidden.
        /// </summary>
        public void Draw(TrendLineByAngle line)
        {
            var template = Templates.ChartLines.TrendLineByAngle;
            var lineExtending = line.LineExtending ?? template.LineExtending;
            var showAbsoluteChange = line.IsAbsoluteChangeLabelVisible ?? template.AbsoluteChangeLabelVisiblity;
            var showPercentChange = line.IsPercentChangeLabelVisible ?? template.PercentChangeLabelVisiblity;
            var showValues = line.IsStartEndLabelVisible ?? template.StartEndLabelVisiblity;
            var showAngle = line.IsAngleLabelVisible ?? template.AngleLabelVisibility;

            var locations = Draw(line, lineExtending, template);

            if (showAbsoluteChange || showPercentChange || showValues || showAngle)
            {
                var location = locations.GetCenter();
                var fontTemplate = line.LabelFont ?? template.LabelFont;
                var font = GdiService.CreateFont(fontTemplate);
                var brush = GdiService.CreateBrush(fontTemplate);

                var sb = new StringBuilder();
                var sbValues = new StringBuilder();

                var diff = decimal.Round(line.EndPoint.Value, PriceDecimalPlaces) - decimal.Round(line.StartPoint.Value, PriceDecimalPlaces);

                if (showValues)
                {
                    sbValues.AppendLine(ConvertPriceToString(line.StartPoint.Value));
                    sb.AppendLine(ConvertPriceToString(line.EndPoint.Value));
                }

                if (showAbsoluteChange)
                {
                    sb.AppendLine(ConvertPriceToString(diff));
                }

                if (showPercentChange)
                {
                    sb.AppendLine((diff / line.StartPoint.Value).ToString("P"));
                }

                if (showAngle)
                {
                    var angle = line.GetAngle(XTransformationService, YTransformationService);
                    sbValues.AppendLine(angle.ToString());
                }

                if (sbValues.Length > 0)
                {
                    Graphics.DrawString(location, locations[0], sbValues.ToString(), brush, font, System.Windows.TextAlignment.Right);
                }

                if (sb.Length > 0)
                {
                    Graphics.DrawString(location, locations[1], sb.ToString(), brush, font, System.Windows.TextAlignment.Right);
                }
            }

            if (!line.IsHorizontalLineVisible)
            {
                return;
            }

            var width = SizeService.GetWidth();
            var height = SizeService.GetHeight();

            // The reference line runs from the start point to the point PerpendicularIntersection
            // gives on the right-edge vertical line at x = width. It is drawn 1 px, solid,
            // unextended and unselected, in the line's colour.
            var start = line.StartPoint.ToPoint(XTransformationService, YTransformationService);
            var end = new Line(width, 0, width, height).PerpendicularIntersection(start);
            var referenceLine = new Line(start, end);

            var color = line.Color ?? template.Color;

            Draw(referenceLine, color, 1, DashStyle.Solid, LineExtendings.None, false);
        }

        /// <summary>
        /// The main line is drawn first, then the parallel line obtained from the channel. The
        /// parallel line uses the same extending and template, and the channel's colour, width and
        /// style; where those are null, the template fills them in.
        /// </summary>
        public void Draw(EquidistantChannel channel)
        {
            var template = Templates.ChannelObjects.EquidistantChannel;
            var lineExtending = channel.LineExtending ?? template.LineExtending;


            Draw(channel, lineExtending, template);

            var parallelLine = channel.GetParallelLine(XTransformationService, YTransformationService);

            parallelLine.Color = channel.Color;
            parallelLine.Width = channel.Width;
            parallelLine.Style = channel.Style;
            Draw(parallelLine, lineExtending, template);

            // When the channel is selected, an extra square is drawn at the parallel line's start
            // point.
            if (channel.IsSelected)
            {
                DrawSelectionSquares(new[]
                {
                    parallelLine.StartPoint.ToPoint(XTransformationService, YTransformationService)
                });
            }
        }

        /// <summary>
        /// The start and end points are converted to float screen points. The drawn line uses them
        /// truncated to whole pixels, while the returned array keeps the unrounded floats in
        /// [start, end] order; callers read them as locations[0] and locations[1] for label
        /// placement.
        /// </summary>
        private PointF[] Draw(VectorChartLine line, LineExtendings extending, ILineTemplate template)
        {
            var start = line.StartPoint.ToPoint(XTransformationService, YTransformationService);
            var end = line.EndPoint.ToPoint(XTransformationService, YTransformationService);

            var color = line.Color ?? template.Color;
            var width = line.Width ?? template.Width;
            var style = line.Style ?? template.Style;

            var screenLine = new Line(Point.Truncate(start), Point.Truncate(end));
            Draw(screenLine, color, width, style, extending, line.IsSelected);

            return new[]
            {
                start,
                end
            };
        }
    }
}
