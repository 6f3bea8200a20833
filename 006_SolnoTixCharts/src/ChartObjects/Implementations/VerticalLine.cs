using System;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Vertical line
    /// </summary>
    public class VerticalLine : ChartLine
    {
        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalLine"/> class.
        /// </summary>
        public VerticalLine()
            : this(default(DateTime))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalLine"/> class.
        /// </summary>
        /// <param name="date">The date.</param>
        public VerticalLine(DateTime date)
        {
            // The default constructor passes the default DateTime, the minimum date.
            Date = date;
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitVerticalLine(this);
        }
    }
}
