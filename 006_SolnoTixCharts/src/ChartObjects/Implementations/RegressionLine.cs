using System.Xml.Serialization;
using IxneDor.Computation;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Regression line
    /// </summary>
    /// <seealso cref="ChannelObjectBase" />
    public class RegressionLine : ChannelObjectBase
    {
        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            // All channel data comes from the base; only the visitor dispatch differs.
            visitor.VisitRegressionLine(this);
        }
    }
}
