/*
 * Channel template adding a LineExtendings value; the Raff channel uses it directly, and deviation
 * channels derive from it.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IExtendingChannelTemplate : IChannelObjectTemplate, ILineTemplate, IAlertHolderTemplate
    {
        LineExtendings Extending
        {
            get;
        }
    }
}
