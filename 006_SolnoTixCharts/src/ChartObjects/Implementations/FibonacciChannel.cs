/*
 * A Fibonacci channel drawn from two chart points plus a width. The base class supplies the major
 * line, and this class stores the channel width as SealedWidth, a multiple of that line's screen
 * length, so the width follows the line when it is stretched or zoomed. GetMajorLine reorders the
 * base line with SortByX, and GetAuxiliaryLine, GetMinorLine, SetWidth and GetWidth all build on
 * that line, so each needs the same transformation services. Minor lines are copies of the major
 * line shifted sideways by their level's share of the width.
 */
using System;
using System.Drawing;
using IxneDor.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents fibonacci channel.
    /// </summary>
    public class FibonacciChannel : FibonacciLinearObjectBase
    {
        public FibonacciChannel()
            : this(DateTime.MinValue, decimal.MinValue, DateTime.MinValue, decimal.MinValue)
        {
        }

        public FibonacciChannel(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
            : base(firstDate, firstValue, secondDate, secondValue)
        {
            // The third handle is created per instance and is marked XmlIgnore below, so it is not
            // restored from XML; the constructor is what recreates it.
            ThirdPointPart = new ChartObjectPart(this, false);
        }

        /// <summary>
        /// Gets the third point part. 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart ThirdPointPart { get; private set; }

        /// <summary>
        /// Gets or sets the line extending.
        /// </summary>
        /// <value>
        /// The line extending.
        /// </value>
        public LineExtendings? LinesExtending { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether labels should be displayed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if labels should be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool? IsLabelsVisible { get; set; }

        /// <summary>
        /// Gets or sets the width of the sealed.
        /// </summary>
        /// <value>
        /// The width of the sealed.
        /// </value>
        public float SealedWidth { get; set; }

        /// <summary>
        /// SealedWidth is not part of this test, so the channel counts as customised only through
        /// LinesExtending, IsLabelsVisible or whatever the base reports.
        /// </summary>
        public override bool HasCustomProperties
        {
            get { return LinesExtending.HasValue || IsLabelsVisible.HasValue || base.HasCustomProperties; }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitFibonacciChannel(this);
        }

        /// <summary>
        /// Every other geometry method here calls this override, so all of them see the line after
        /// SortByX has reordered it.
        /// </summary>
        public override Line GetMajorLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var line = base.GetMajorLine(xTransformationService, yTransformationService);
            line.SortByX();
            return line;
        }

        public Line GetAuxiliaryLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var majorLine = GetMajorLine(xTransformationService, yTransformationService);
            var startPoint = majorLine.Center;
            // offsetDir is -1 for a negative width and 1 otherwise, and decides whether the
            // quarter turn below is added to or subtracted from the major angle.
            var offsetDir = (SealedWidth < 0 ? -1 : 1);
            // The segment is first laid out horizontally from the major line's centre with length
            // Length × SealedWidth (a 200 px line with a width of 0.25 gives 50 px), then given
            // the turned angle.
            return new Line(startPoint, new PointF(startPoint.X + (float)majorLine.Length * SealedWidth, startPoint.Y))
            {
                Angle = majorLine.Angle - offsetDir * Math.PI / 2,
            };
        }
        
        public override Line GetMinorLine(int number, IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, IFibonacciObjectTemplate template)
        {
            // Levels are percentages, and a per-object value overrides the template's, so 61.8
            // becomes a ratio of 0.618.
            var ratio = (float) (MinorLines[number].Value ?? template.MinorLines[number].Value)/100;
            var offsetDir = (SealedWidth < 0 ? -1 : 1);
            var majorLine = GetMajorLine(xTransformationService, yTransformationService);
            var offset = (float) majorLine.Length*SealedWidth;
            // auxLine is the width segment anchored at the major line's first point, and dx and dy
            // are its components after the Angle assignment, i.e. the full sideways offset across
            // the channel.
            var auxLine = new Line(majorLine.Point1, new PointF((float)(majorLine.Point1.X + offset), majorLine.Point1.Y)) { Angle = majorLine.Angle - offsetDir * Math.PI / 2 };
            var dx = auxLine.Point2.X - auxLine.Point1.X;
            var dy = auxLine.Point2.Y - auxLine.Point1.Y;
            // Only Point1 of this second segment is read below, as the anchor at the major line's
            // other end.
            var endAuxLine = new Line(majorLine.Point2, new PointF((float)(majorLine.Point2.X + offset), majorLine.Point2.Y)) { Angle = majorLine.Angle - offsetDir * Math.PI / 2 };
            // Both ends move by the same fraction of (dx, dy), so the minor line runs parallel to
            // the major line; with dx 0, dy 40 and ratio 0.5, each end shifts 20 px in Y.
            return new Line(
                 new PointF(auxLine.Point1.X + dx*ratio,
                     auxLine.Point1.Y + dy*ratio),
                 new PointF(endAuxLine.Point1.X + dx*ratio,
                     endAuxLine.Point1.Y + dy*ratio));
        }

        /// <summary>
        /// Converts an absolute screen width into a ratio of the current major line length, so 60
        /// px over a 240 px line stores 0.25; GetWidth multiplies it back.
        /// </summary>
        public void SetWidth(double width, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            SealedWidth = (float) (width/GetMajorLine(xTransformationService, yTransformationService).Length);
        }

        public double GetWidth(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            return SealedWidth*GetMajorLine(xTransformationService, yTransformationService).Length;
        }

        /// <summary>
        /// Alerts on this object read the Fibonacci channel entry of the chart template.
        /// </summary>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel;
        }
    }
}
