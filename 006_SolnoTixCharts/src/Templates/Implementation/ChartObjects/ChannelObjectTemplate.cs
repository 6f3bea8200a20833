/*
 * Channel drawing template that adds a line source setting, Close by default, on top of the
 * inherited line style.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ChannelObjectTemplate : ChartLineTemplate, IChannelObjectTemplate
    {
        public LineSources LineSource { get; set; }

        public ChannelObjectTemplate()
        {
            LineSource = LineSources.Close;
        }
    }
}
