/*
 * Stores a freehand stroke as a list of chart points and computes the screen rectangle that bounds
 * them. GetRect finds the earliest and latest dates and the lowest and highest values, converts
 * those extremes to screen coordinates, and orders them so the rectangle's width and height are
 * never negative.
 */
using System.Collections.Generic;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System;
using System.Drawing;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Free hand chart object
    /// </summary>
    public class FreeHand : ChartLine
    {
        /// <summary>
        ///     Free hand chart object constructor
        /// </summary>
        public FreeHand()
        {
            // Starts with an empty list, so Points is not null before any point is added.
            Points = new List<ChartPoint>();
        }

        /// <summary>
        ///     Points
        /// </summary>
        public List<ChartPoint> Points { get; set; }
        /// <summary>
        ///     Incoming visitor for visitor pattern
        /// </summary>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitFreeHand(this);
        }
        /// <summary>
        ///     Get rectange
        /// </summary>
        public Rectangle GetRect(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            // Starting values that any real point replaces. With no points they stay unchanged,
            // and these extremes are handed to the transformation services as they are.
            var startDate = System.DateTime.MaxValue;
            var endDate = System.DateTime.MinValue;
            var minValue = decimal.MaxValue;
            var maxValue = decimal.MinValue;

            foreach (var point in Points)
            {
                if (point.Date > endDate)
                {
                    endDate = point.Date;
                }

                if (point.Date < startDate)
                {
                    startDate = point.Date;
                }

                if (point.Value > maxValue)
                {
                    maxValue = point.Value;
                }

                if (point.Value < minValue)
                {
                    minValue = point.Value;
                }
            }

            var x1 = xTransformationService.GetScreenXByDate(startDate);
            var x2 = xTransformationService.GetScreenXByDate(endDate);
            var y1 = yTransformationService.GetYByValue(minValue);
            var y2 = yTransformationService.GetYByValue(maxValue);

            // Screen y can run opposite to value, so both axes are ordered with Min and Max; for
            // example, x1 = 40 and x2 = 10 give a left edge of 10 and a width of 30. The y values
            // are truncated to int.
            var ax1 = System.Math.Min(x1, x2);
            var ax2 = System.Math.Max(x1, x2);
            var ay1 = System.Math.Min(y1, y2);
            var ay2 = System.Math.Max(y1, y2);

            return new Rectangle(ax1, (int)ay1, ax2 - ax1, (int)(ay2 - ay1));
        }
    }
}
