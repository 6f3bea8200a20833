/*
 * Channel line template that adds alert settings and a LineSources choice.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IChannelObjectTemplate : ILineTemplate, IAlertHolderTemplate
    {
        LineSources LineSource
        {
            get;
        }
    }
}
