using System.Xml.Serialization;
using IxneDor;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Horizontal line
    /// </summary>
    /// <seealso cref="ChartLine" />
    /// <seealso cref="IAlertHolder" />
    public class HorizontalLine : ChartLine, IAlertHolder, IChartObject
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public decimal Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalLine"/> class.
        /// </summary>
        public HorizontalLine() : this(decimal.Zero)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalLine"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public HorizontalLine(decimal value)
        {
            Value = value;
            // Every horizontal line starts with a non-null alert, so callers need not check for
            // null.
            Alert = new AlertInfo();
        }

        /// <summary>
        /// Gets the alert.
        /// </summary>
        /// <value>
        /// The alert.
        /// </value>
        public AlertInfo Alert { get; set; }

        /// <summary>
        /// Gets the template alert.
        /// </summary>
        /// <returns></returns>
        public IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChartLines.HorizontalLine;
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitHorizontalLine(this);
        }
    }
}
