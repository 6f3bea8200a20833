/*
 * Holds a chart coordinate as a date on the time axis plus a decimal value, and converts it to and
 * from screen pixels through the X and Y transformation services. The screen-taking constructor
 * and the From methods map screen to chart, ToPoint maps chart to screen, and Move converts out to
 * pixels, offsets and converts back. The overloads that also take a period service snap the date
 * to the start of the current period with Truncate, so points line up with bar boundaries.
 * Equality and hashing both use Date and Value, so distinct instances holding the same pair
 * compare equal.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using Drawing = System.Drawing;

namespace SolnoTix.Charts.ChartObjects.Implementations.Helpers
{
    public class ChartPoint : IEquatable<ChartPoint>, ICloneable
    {
        public ChartPoint()
        {
        }

        public ChartPoint(ChartPoint point)
            : this(point.Date, point.Value)
        {
        }

        public ChartPoint(DateTime date, decimal value)
        {
            Date = date;
            Value = value;
        }

        /// <summary>
        /// The long is taken as DateTime ticks, not seconds or milliseconds.
        /// </summary>
        public ChartPoint(long date, decimal value)
        {
            Date = new DateTime(date);
            Value = value;
        }

        /// <summary>
        /// The screen X is cut to an int before the lookup, so any fractional position within one
        /// pixel maps to the same date.
        /// </summary>
        public ChartPoint(IXTransformationService xTransformationService, IYTransformationService yTransformationService, Point point)
            : this(xTransformationService.GetDateByScreenX((int)point.X), yTransformationService.GetValueByY((decimal)point.Y))
        {
        }

        public DateTime Date { get; set; }

        public decimal Value { get; set; }

        /// <summary>
        /// Both fields sit at their type minimum, so this point sorts below any real point.
        /// </summary>
        public static ChartPoint CreateMinValue()
        {
            return new ChartPoint(DateTime.MinValue, decimal.MinValue);
        }

        public System.Drawing.PointF ToPoint(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            return new System.Drawing.PointF(xTransformationService.GetScreenXByDate(Date), (float)yTransformationService.GetYByValue(Value));
        }

        public System.Drawing.PointF ToPoint(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService)
        {
            // Unlike the overload above, the date is snapped to its period start before
            // projection, so a point inside a bar is drawn at that bar's X.
            return new System.Drawing.PointF(xTransformationService.GetScreenXByDate(Date.Truncate(periodService.GetPeriod())), (float)yTransformationService.GetYByValue(Value));
        }

        public void Move(double dx, double dy, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var x = xTransformationService.GetScreenXByDate(Date) + dx;
            var y = (double)yTransformationService.GetYByValue(Value) + dy;

            Date = xTransformationService.GetDateByScreenX(x);
            // The new Y is truncated to a whole pixel before converting back: dragging by dy = 2.7
            // from y = 100 yields the value at y = 102, not 102.7.
            Value = yTransformationService.GetValueByY((decimal)(int)y);
        }

        public void FromPointF(System.Drawing.PointF point, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            Date = xTransformationService.GetDateByScreenX(point.X);
            Value = yTransformationService.GetValueByY((decimal)point.Y);
        }

        public void FromPoint(double x, double y, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            Date = xTransformationService.GetDateByScreenX(x);
            Value = yTransformationService.GetValueByY((decimal)y);
        }

        public void FromPointF(System.Drawing.PointF point, IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService)
        {
            // Snapping happens after the screen-to-date lookup, so the stored date always lies on
            // a period boundary.
            Date = xTransformationService.GetDateByScreenX(point.X).Truncate(periodService.GetPeriod());
            Value = yTransformationService.GetValueByY((decimal)point.Y);
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", Date, Value);
        }

        public bool Equals(ChartPoint other)
        {
            if (other == null)
            {
                return false;
            }

            return other.Value == Value && Date == other.Date;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ChartPoint);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so this is (Date hash * 397) ^ Value hash; it
            // agrees with Equals because both use the same two fields.
            return Date.GetHashCode() * 397 ^ Value.GetHashCode();
        }

        public object Clone()
        {
            // Copies through the copy constructor; DateTime and decimal are value types, so the
            // clone shares no state with this point.
            return new ChartPoint(this);
        }
    }
}
