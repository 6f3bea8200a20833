/*
 * Draws channel-type chart objects: the regression line, the standard deviation, standard error
 * and Raff channels, and Andrews' pitchfork. Each drawing property (color, width, style,
 * extension, visibility, value) takes the object's own value when set and otherwise the matching
 * entry in Templates.ChannelObjects. The simple channels share DrawChannelObject, which asks the
 * object for its screen line, draws minor lines for extending channels, then the main line,
 * optional border lines and selection squares. The pitchfork converts its three chart points to
 * screen space once, into an AndrewsDrawingData. It draws the minor line pairs, then sizes the
 * major line from the largest visible minor value.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class ChannelDrawer : LineDrawerBase
    {
        /// <summary>
        /// Passed to the channel objects' GetLine and GetMinorLines.
        /// </summary>
        private readonly IBarService _barService;

        public ChannelDrawer(IGdiService gdiService, IModelTracker modelTracker,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ISizeService sizeService, IDrawingContext graphics, ITemplateService templateService, IBarService barService)
            : base(gdiService, modelTracker, xTransformationService, yTransformationService, sizeService, graphics, templateService)
        {
            // Only barService is checked here; the other arguments go straight to the base
            // constructor.
            if (barService == null)
            {
                throw new ArgumentNullException("barService");
            }
            _barService = barService;
        }

        public void Draw(RegressionLine line)
        {
            DrawChannelObject(line, Templates.ChannelObjects.RegressionLine);
        }

        public void DrawChannel(StandardDeviationChannel channel)
        {
            DrawChannelObject(channel, Templates.ChannelObjects.StandardDeviationChannel);
        }

        public void DrawChannel(StandardErrorChannel channel)
        {
            DrawChannelObject(channel, Templates.ChannelObjects.StandardErrorChannel);
        }

        public void DrawChannel(RaffRegressionChannel channel)
        {
            DrawChannelObject(channel, Templates.ChannelObjects.RaffRegressionChannel);
        }

        public void DrawChannel(AndrewsPitchfork pitchfork)
        {
            var template = Templates.ChannelObjects.AndrewsPitchfork;
            var andrewsData = GetAndrewsData(pitchfork);

            // Each pitchfork minor line is paired with the template minor line at the same index,
            // so the template needs at least as many entries. Hidden lines yield double.MinValue,
            // and Max keeps the largest visible value. If MinorLines is empty, Max throws
            // InvalidOperationException.
            var maxVisibleLineValue = pitchfork.MinorLines.Select((t, i) => DrawAndrewsMinorLinePair(andrewsData, t, template.MinorLines[i])).Max();
            // Drawn after the minor lines, so it lies on top of them.
            DrawAndrewsMajorLine(andrewsData, pitchfork, template, maxVisibleLineValue);

            // Only a selected pitchfork gets squares, one on each of its three defining points.
            if (!pitchfork.IsSelected)
            {
                return;
            }
            DrawSelectionSquares(andrewsData.FirstPoint, andrewsData.SecondPoint, andrewsData.ThirdPoint);
        }

        /// <summary>
        /// CenterPoint is the midpoint of the first and second points. Dx, Dy is the vector from
        /// the third point to that center, and Distance is half the first-to-second length.
        /// Example: first (0,0), second (100,0), third (50,100) give center (50,0), Dx 0, Dy -100,
        /// Distance 50.
        /// </summary>
        private AndrewsDrawingData GetAndrewsData(AndrewsPitchfork pitchfork)
        {
            var template = Templates.ChannelObjects.AndrewsPitchfork;
            var data = new AndrewsDrawingData
            {
                LabelFont = pitchfork.LabelFont ?? template.LabelFont,
                FirstPoint = pitchfork.FirstPoint.ToPoint(XTransformationService, YTransformationService),
                SecondPoint = pitchfork.SecondPoint.ToPoint(XTransformationService, YTransformationService),
                ThirdPoint = pitchfork.ThirdPoint.ToPoint(XTransformationService, YTransformationService),
                LabelVisibility = pitchfork.LabelVisiblity ?? template.IsLabelsVisible
            };

            data.CenterPoint = Geometry.GetCenter(data.FirstPoint, data.SecondPoint);
            data.Dx = data.CenterPoint.X - data.ThirdPoint.X;
            data.Dy = data.CenterPoint.Y - data.ThirdPoint.Y;
            data.Distance = Geometry.GetDistance(data.CenterPoint, data.FirstPoint);
            return data;
        }

        /// <summary>
        /// Draws two segments: the first–second line and the line from the third point to the
        /// center.
        /// </summary>
        private void DrawAndrewsMajorLine(AndrewsDrawingData data, MultiLineObjectBase pitchfork, IFibonacciObjectTemplate template, double maxVisibleLineValue)
        {
            var firstPoint = data.FirstPoint;
            var secondPoint = data.SecondPoint;
            // When a visible minor value exceeds 1, both ends of the first–second line are
            // replaced by points GetPointOnLine finds at Distance * max from the opposite ends
            // through the center. For example, Distance 50 and max 1.5 give 75. At 1 or below the
            // original points stay, which includes the case where every minor line is hidden and
            // max is double.MinValue.
            if (maxVisibleLineValue > 1.0d)
            {
                firstPoint = Geometry.GetPointOnLine(data.SecondPoint, data.CenterPoint, data.Distance * maxVisibleLineValue);
                secondPoint = Geometry.GetPointOnLine(data.FirstPoint, data.CenterPoint, data.Distance * maxVisibleLineValue);
            }
            var color = pitchfork.MajorLine.Color ?? template.MajorLine.Color;
            var width = pitchfork.MajorLine.Width ?? template.MajorLine.Width;
            var style = pitchfork.MajorLine.Style ?? template.MajorLine.Style;

            Draw(new Line(firstPoint, secondPoint), color, width, style, LineExtendings.None, false);
            Draw(new Line(data.ThirdPoint, data.CenterPoint), color, width, style, LineExtendings.None, false);
        }

        /// <summary>
        /// A visible line is drawn twice, at +value and at -value, giving a pair mirrored about the
        /// handle. The returned value feeds the Max in DrawChannel.
        /// </summary>
        private double DrawAndrewsMinorLinePair(AndrewsDrawingData data, ExtendedLevelLine line, IExtendedLevelLineTemplate template)
        {
            LineExtendings extending;
            var isVisible = line.Visibility ?? template.Visibility;
            if (!isVisible)
            {
                return double.MinValue;
            }
            var color = line.Color ?? template.Color;
            var width = line.Width ?? template.Width;
            var style = line.Style ?? template.Style;
            var value = line.Value ?? template.Value;

            // The extension side depends only on whether the center lies at or to the right of the
            // third point (Left) or to its left (Right).
            extending = data.CenterPoint.X >= data.ThirdPoint.X ? LineExtendings.Left : LineExtendings.Right;

            DrawAndrewsMinorLine(data, color, width, style, extending, value);
            DrawAndrewsMinorLine(data, color, width, style, extending, -value);
            return value;
        }

        private void DrawAndrewsMinorLine(AndrewsDrawingData data, Color color, int width, DashStyle style, LineExtendings extending, double value)
        {
            // The start lies on the first–second line at Distance * value. Adding Dx, Dy makes
            // each minor line parallel to the handle and the same length.
            var firstPoint = Geometry.GetPointOnLine(data.FirstPoint, data.CenterPoint, data.Distance * value);
            var secondPoint = new PointF(firstPoint.X + data.Dx, firstPoint.Y + data.Dy);

            Draw(new Line(firstPoint, secondPoint), color, width, style, extending, false);

            if (data.LabelVisibility)
            {
                DrawAndrewsMinorLineLabel(data.LabelFont, firstPoint, secondPoint, value);
            }
        }

        /// <summary>
        /// The label sits at the line's start point. It moves left by the text width when the line
        /// runs rightward from there, and up by the text height when the line runs downward,
        /// keeping the text off the line.
        /// </summary>
        private void DrawAndrewsMinorLineLabel(IFontTemplate fontTemplate, PointF firstPoint, PointF secondPoint, double value)
        {
            // Uses the double's default formatting, so the current culture decides the decimal
            // separator.
            var text = value.ToString();
            var brush = GdiService.CreateBrush(fontTemplate);
            var font = GdiService.CreateFont(fontTemplate);

            var textHeight = Graphics.MeasureString(text, font).Height;
            var textWidth = Graphics.MeasureString(text, font).Width;

            var posX = firstPoint.X + (firstPoint.X - secondPoint.X >= 0 ? 0 : -textWidth);
            var posY = firstPoint.Y + (firstPoint.Y - secondPoint.Y >= 0 ? 0 : -textHeight);

            Graphics.DrawString(text, font, brush, posX, posY);
        }

        /// <summary>
        /// Nothing is drawn when GetLine returns null. Minor lines are always drawn unextended.
        /// Only the main line can get the extension, and only when the object is an
        /// ExtendingChannelBase and the template an ExtendingChannelTemplate; otherwise it stays
        /// None.
        /// </summary>
        private void DrawChannelObject(ChannelObjectBase channelObject, IChannelObjectTemplate template)
        {
            var color = channelObject.Color ?? template.Color;
            var width = channelObject.Width ?? template.Width;
            var style = channelObject.Style ?? template.Style;
            var extending = LineExtendings.None;

            var line = channelObject.GetLine(XTransformationService, YTransformationService, _barService, SizeService, template.LineSource);
            if (line == null)
            {
                return;
            }
            // Both casts must succeed; a mismatched object/template pair silently skips minor
            // lines and extension.
            var extendingChannelBase = channelObject as ExtendingChannelBase;
            var extendingChannelTemplate = template as ExtendingChannelTemplate;
            if (extendingChannelBase != null && extendingChannelTemplate != null)
            {
                Array.ForEach(extendingChannelBase.GetMinorLines(XTransformationService, YTransformationService, _barService, SizeService, extendingChannelTemplate),
                    delegate(Line line1) { Draw(line1, color, width, style, LineExtendings.None, false); });

                extending = extendingChannelBase.Extending ?? extendingChannelTemplate.Extending;
            }
            Draw(line, color, width, style, extending, false);

            if (channelObject.IsBorderVisible)
            {
                // Border lines are vertical and run through the main line's X ends, from 0 down to
                // the size service's height.
                DrawBorderLines(SizeService.GetHeight(), line.X1, line.X2);
            }

            if (!channelObject.IsSelected)
            {
                return;
            }
            // Squares mark only the main line's two ends, not the minor lines.
            DrawSelectionSquares(line.Point1, line.Point2);
        }

        /// <summary>
        /// Uses a fixed black 2-pixel pen, created and disposed on each call, rather than template
        /// settings.
        /// </summary>
        private void DrawBorderLines(int screenHeight, float startX, float endX)
        {
            const float borderLineWidth = 2;
            using (var borderPen = new Pen(Color.Black, borderLineWidth))
            {
                Graphics.DrawLine(borderPen, startX, 0, startX, screenHeight);
                Graphics.DrawLine(borderPen, endX, 0, endX, screenHeight);
            }
        }

        /// <summary>
        /// Screen-space pitchfork geometry, computed once per pitchfork draw and passed by value to
        /// the minor and major line helpers.
        /// </summary>
        private struct AndrewsDrawingData
        {
            public IFontTemplate LabelFont;

            public PointF FirstPoint;
            public PointF SecondPoint;
            public PointF ThirdPoint;
            public PointF CenterPoint;
            public float Dx;
            public float Dy;
            public double Distance;
            public bool LabelVisibility;
        }
    }
}
