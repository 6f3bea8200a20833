/*
 * A standard deviation channel that adds only visitor dispatch and its alert template lookup to
 * DeviationChannelBase.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents standard deviation channel.
    /// </summary>
    public class StandardDeviationChannel : DeviationChannelBase
    {
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitStandardDeviationChannel(this);
        }

        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            // Alerts read the standard deviation channel entry of the chart template's channel
            // objects.
            return chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel;
        }
    }
}
