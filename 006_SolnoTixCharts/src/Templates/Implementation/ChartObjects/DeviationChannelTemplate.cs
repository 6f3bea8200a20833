/*
 * Deviation channel template with a Deviation value of 2 by default. It inherits right extension
 * and the Close line source.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class DeviationChannelTemplate : ExtendingChannelTemplate, IDeviationChannelTemplate
    {
        public double Deviation { get; set; }

        public DeviationChannelTemplate()
        {
            Deviation = 2;
        }
    }
}
