/*
 * Models a channel made of the inherited start and end points plus a parallel line shifted by an
 * offset. The offset is stored in Distance as a fraction of the major line's screen length.
 * SetDistance divides a pixel offset by that length, GetDistance multiplies it back, and
 * GetParallelLine shifts both ends of the major line by the result. The gap therefore scales as
 * the line's screen length changes.
 */
using System.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using System.Xml.Serialization;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Equidistant channel
    /// </summary>
    public class EquidistantChannel : VectorChartLine
    {
        #region Constructor

        /// <summary>
        ///     Equidistant channel constructor
        /// </summary>
        public EquidistantChannel()
        {
            // The parallel line gets its own part with the pointer cursor, separate from the body
            // part created by the base class.
            ParallelLinePart = new ChartObjectPart(this, false, CursorType.Pointer);
        }

        #endregion
        #region Fields and Properties

        /// <summary>
        ///     Chart object part for parallel line
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart ParallelLinePart { get; private set; }
        /// <summary>
        ///     Distance
        /// </summary>
        public SizeF Distance { get; set; }

        #endregion
        #region Methods
        /// <summary>
        ///     Get parallel line
        /// </summary>
        public VectorChartLine GetParallelLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var result = new TrendLine { FrameId = FrameId };
            var major = GetMajorLine(xTransformationService, yTransformationService);
            var distance = GetDistance(xTransformationService, yTransformationService);

            // When an offset component is NaN, the channel itself is returned instead of the new
            // TrendLine.
            if (double.IsNaN(distance.Height) || double.IsNaN(distance.Width))
            {
                return this;
            }

            // Both ends move by the same offset, so the result stays parallel: a major line from
            // (10, 20) to (110, 20) with an offset of (0, 30) gives (10, 50) to (110, 50).
            var start = new PointF(major.Point1.X + distance.Width, major.Point1.Y + distance.Height);
            var end = new PointF(major.Point2.X + distance.Width, major.Point2.Y + distance.Height);

            // The shifted screen points are converted back to date and value on the new line.
            result.StartPoint.FromPointF(start, xTransformationService, yTransformationService);
            result.EndPoint.FromPointF(end, xTransformationService, yTransformationService);
            return result;
        }
        /// <summary>
        ///     Set distance
        /// </summary>
        public void SetDistance(SizeF distance, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var majorLength = GetMajorLine(xTransformationService, yTransformationService).Length;

            if (double.IsNaN(majorLength) || majorLength < MinLengthValue)
            {
                majorLength = MinLengthValue;
            }

            Distance = new SizeF((float)(distance.Width / majorLength), (float)(distance.Height / majorLength));
        }
        /// <summary>
        ///     Get distance
        /// </summary>
        public SizeF GetDistance(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var majorLength = GetMajorLine(xTransformationService, yTransformationService).Length;

            // Uses the same clamp as SetDistance, so the round trip returns the original offset at
            // the same length. With the stored (0, 0.3) and a line now 200 pixels long, this
            // yields (0, 60).
            if (double.IsNaN(majorLength) || majorLength < MinLengthValue)
            {
                majorLength = MinLengthValue;
            }

            return new SizeF((float)(Distance.Width * majorLength), (float)(Distance.Height * majorLength));
        }
        /// <summary>
        ///     Get major line
        /// </summary>
        public Line GetMajorLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var startPoint = StartPoint.ToPoint(xTransformationService, yTransformationService);
            var endPoint = EndPoint.ToPoint(xTransformationService, yTransformationService);
            return new Line(startPoint, endPoint);
        }
        /// <summary>
        ///     Incoming visitor for visitor pattern
        /// </summary>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitEquidistantChannel(this);
        }
        /// <summary>
        ///     Get alert template
        /// </summary>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel;
        }

        #endregion

        /// <summary>
        /// Lower bound, in screen units, for the major-line length used to scale Distance.
        /// </summary>
        private const int MinLengthValue = 2;
    }
}
