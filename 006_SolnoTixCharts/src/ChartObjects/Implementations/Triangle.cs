using System.Xml.Serialization;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Triangle.
    /// </summary>
    public class Triangle : ChartShapeBase
    {
        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public ChartPoint FirstPoint
        {
            get { return ChartPoints[0]; }
            set { ChartPoints[0] = value; }
        }

        /// <summary>
        /// Gets or sets the second point.
        /// </summary>
        /// <value>
        /// The second point.
        /// </value>
        public ChartPoint SecondPoint
        {
            get { return ChartPoints[1]; }
            set { ChartPoints[1] = value; }
        }

        /// <summary>
        /// Gets or sets the third point.
        /// </summary>
        /// <value>
        /// The third point.
        /// </value>
        public ChartPoint ThirdPoint
        {
            get { return ChartPoints[2]; }
            set { ChartPoints[2] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Triangle"/> class.
        /// </summary>
        public Triangle()
            : this(ChartPoint.CreateMinValue(),
                   ChartPoint.CreateMinValue(),
                   ChartPoint.CreateMinValue()
                  )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Triangle"/> class.
        /// </summary>
        /// <param name="firstPoint">The first point.</param>
        /// <param name="secondPoint">The second point.</param>
        /// <param name="thirdPoint">The third point.</param>
        public Triangle(ChartPoint firstPoint,
                        ChartPoint secondPoint,
                        ChartPoint thirdPoint
            )
            : base(new[]
            {
                firstPoint,
                secondPoint,
                thirdPoint
            })
        {
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitTriangle(this);
        }
    }
}
