/*
 * Builds the minor lines of a Gann grid by repeating the object's base line, and its mirror about
 * the first point's horizontal, as parallels across the view. GetMinorLines takes the base line
 * from ToLine, derives the mirrored diagonal and the line width, then calls GetParallelLines once
 * per diagonal. GetParallelLines places each parallel by stepping along a screen corner-to-corner
 * diagonal. Extending is fixed at LeftRight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Gann grid
    /// </summary>
    public class GannGrid : ComplexGannObject
    {
        /// <summary>
        /// Gets the extending.
        /// </summary>
        /// <value>
        /// The extending.
        /// </value>
        public LineExtendings Extending => LineExtendings.LeftRight;

        /// <summary>
        /// Gets the minor lines.
        /// </summary>
        /// <param name="xTransformationService">The x transformation service.</param>
        /// <param name="periodService">The period service.</param>
        /// <param name="yTransformationService">The y transformation service.</param>
        /// <param name="sizeService">The size service.</param>
        /// <param name="priceDecimalPlaces">The price decimal places.</param>
        /// <returns></returns>
        public override IEnumerable<Line> GetMinorLines(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, ISizeService sizeService, int priceDecimalPlaces)
        {
            Line line = ToLine(xTransformationService, periodService, yTransformationService, priceDecimalPlaces).Item1;

            var diagonal1 = line;
            // The second diagonal keeps Point1 and reflects Point2's Y about Point1's Y, while X
            // stays Point2.X. For example, (10,50)-(30,20) gives (10,50)-(30,80).
            var diagonal2 = new Line(line.Point1, new PointF(line.Point1.X + line.Point2.X - line.Point1.X, line.Point1.Y - line.Point2.Y + line.Point1.Y));

            // An explicit MinorLineWidth wins; otherwise the width comes from the template
            // service, so TemplateService must be set.
            var lineWidth = MinorLineWidth ?? TemplateService.GetChartObjectTemplates().GannObjects.GannFan.MinorLine.Width;
            // Only this first family passes true, which makes GetParallelLines drop a generated
            // line equal to the base line itself.
            var parallelLines = GetParallelLines(diagonal1, sizeService.GetWidth(), sizeService.GetHeight(), lineWidth, true);
            var parallelLines2 = GetParallelLines(diagonal2, sizeService.GetWidth(), sizeService.GetHeight(), lineWidth, false);

            return parallelLines.Concat(parallelLines2);
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitGannGrid(this);
        }

        /// <summary>
        /// Gets the parallel lines.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="lineWidth">Width of the line.</param>
        /// <param name="isMajorLine">if set to <c>true</c> [is major line].</param>
        /// <returns></returns>
        private static IEnumerable<Line> GetParallelLines(Line line, int width, int height, int lineWidth, bool isMajorLine)
        {
            var retval = new List<Line>();

            double angle = Geometry.GetAngle(line.Point1, line.Point2);
            // Lines at or beyond PiPerTwo get their endpoints swapped so the rest works with one
            // orientation. The output lines still carry the original angle.
            var corrected = angle < Geometry.PiPerTwo ? line : new Line(line.Point2.X, line.Point2.Y, line.Point1.X, line.Point1.Y);
            double correctedAngle = Geometry.GetAngle(corrected.Point1, corrected.Point2);

            var baseCross = new Line(0, 0, width, height);
            var baseCross2 = new Line(0, height, width, 0);

            Line baseCross3;

            // A negative corrected angle smaller than PiPerTwo in size picks the
            // (0,0)-(width,height) screen diagonal; any other angle picks (0,height)-(width,0).
            // Crossings with it set the spacing.
            if (correctedAngle < 0 && Math.Abs(correctedAngle) < Geometry.PiPerTwo)
            {
                baseCross3 = baseCross;
            }
            else
            {
                baseCross3 = baseCross2;
            }

            PointF crossPoint = (PointF)baseCross3.LineIntersection(corrected);

            float diff = corrected.Point2.X - corrected.Point1.X;

            // Shifting by twice the X span gives the neighbouring parallel used to measure the
            // gap.
            Line nextLine = new Line(corrected.Point1.X + diff * 2, corrected.Point1.Y,
                                     corrected.Point2.X + diff * 2, corrected.Point2.Y);

            double dist = corrected.DistanceFromLine(nextLine.Point1);

            // If the gap minus the line width is under 2, no lines come back. For example, a gap
            // of 2.5 with width 1 leaves 1.5.
            if (dist - lineWidth < 2)
                return retval;

            PointF crossPoint2 = (PointF)baseCross3.LineIntersection(nextLine);

            float cornerYDiff = crossPoint2.Y - crossPoint.Y;
            float cornerXDiff = crossPoint2.X - crossPoint.X;

            // The multipliers count whole steps between the origin and the crossing, so the start
            // is walked back toward the view edge. For example, crossing X 250 with step 60 gives
            // xMul 4 and x = 10.
            int yMul = (int)Math.Abs(crossPoint.Y / cornerYDiff);

            int dir = crossPoint.X > 0 ? 1 : -1;
            int xMul = (int)Math.Abs(crossPoint.X / cornerXDiff);

            float x = crossPoint.X - (dir * Math.Abs(cornerXDiff) * xMul);

            // A crossing left of the origin gets one step added back. For example, X -100 with
            // step 60 gives -40, then 20.
            if (dir < 0)
            {
                x += cornerXDiff;
            }

            dir = crossPoint.Y > 0 ? 1 : -1;
            float y = crossPoint.Y - (dir * Math.Abs(cornerYDiff) * yMul);

            if (dir < 0)
            {
                y += cornerYDiff;
            }

            // For a line running downward on screen, y is instead moved forward by whole steps to
            // within one step of height.
            if (corrected.Point2.Y > corrected.Point1.Y)
            {
                yMul = (int)((height - y) / Math.Abs(cornerYDiff));
                y += yMul * Math.Abs(cornerYDiff);
            }

            for (float nextX = x, nextY = y; Math.Abs(nextX) < width; nextX += cornerXDiff, nextY += cornerYDiff)
            {
                // Each result is a one-unit vertical segment through the crossing, with its
                // direction held in Angle rather than in its points.
                nextLine = new Line(new PointF(nextX, nextY), new PointF(nextX, nextY + 1))
                { Angle = angle };

                if (isMajorLine && nextLine.IsEqual(corrected))
                    continue;

                retval.Add(nextLine);
            }

            return retval.ToArray();
        }

        /// <summary>
        /// Gets the alert template. Overridden
        /// </summary>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.GannObjects.GannGrid;
        }

        /// <summary>
        /// Converts to line.
        /// </summary>
        /// <param name="xTransformationService">The x transformation service.</param>
        /// <param name="periodService">The period service.</param>
        /// <param name="yTransformationService">The y transformation service.</param>
        /// <param name="priceDecimalPlaces">The price decimal places.</param>
        /// <returns></returns>
        public override Tuple<Line, LineExtendings> ToLine(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            // Pairs the base line with Extending, which is always LeftRight here.
            return new Tuple<Line, LineExtendings>(ToLine(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, 1), Extending);
        }
    }
}
