namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents ellipse.
    /// </summary>
    public class Ellipse : ChartShapeBase
    {
        /// <summary>
        /// All four points begin at the minimum value, marking the ellipse as not yet placed.
        /// </summary>
        public Ellipse()
            : this(
                SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint.CreateMinValue(),
                SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint.CreateMinValue(),
                SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint.CreateMinValue(),
                SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint.CreateMinValue())
        {
        }

        /// <summary>
        /// Points are kept in order in ChartPoints, and FirstPoint through FourthPoint map to
        /// indexes 0 to 3.
        /// </summary>
        public Ellipse(Helpers.ChartPoint first, Helpers.ChartPoint second, Helpers.ChartPoint third, Helpers.ChartPoint fourth)
            : base(new[] { first, second, third, fourth })
        {
        }

        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public Helpers.ChartPoint FirstPoint { get { return ChartPoints[0]; } set { ChartPoints[0] = value; } }

        /// <summary>
        /// Gets or sets the second point.
        /// </summary>
        /// <value>
        /// The second point.
        /// </value>
        public Helpers.ChartPoint SecondPoint { get { return ChartPoints[1]; } set { ChartPoints[1] = value; } }

        /// <summary>
        /// Gets or sets the third point.
        /// </summary>
        /// <value>
        /// The third point.
        /// </value>
        public Helpers.ChartPoint ThirdPoint { get { return ChartPoints[2]; } set { ChartPoints[2] = value; } }

        /// <summary>
        /// Gets or sets the fourth point.
        /// </summary>
        /// <value>
        /// The fourth point.
        /// </value>
        public Helpers.ChartPoint FourthPoint { get { return ChartPoints[3]; } set { ChartPoints[3] = value; } }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitEllipse(this);
        }
    }
}
