/*
 * Channel template that adds an extension mode, Right by default, to the channel line source.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ExtendingChannelTemplate : ChannelObjectTemplate, IExtendingChannelTemplate
    {
        public LineExtendings Extending { get; set; }

        public ExtendingChannelTemplate()
        {
            Extending = LineExtendings.Right;
        }
    }
}
