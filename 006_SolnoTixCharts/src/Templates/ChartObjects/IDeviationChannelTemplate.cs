/*
 * Extending-channel template with an added double Deviation, used by both deviation-based channel
 * entries.
 */
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IDeviationChannelTemplate : IExtendingChannelTemplate, IChannelObjectTemplate, ILineTemplate, IAlertHolderTemplate
    {
        double Deviation
        {
            get;
        }
    }
}
