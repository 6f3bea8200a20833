/*
 * Groups per-tool templates for channel objects. Both deviation-based channels share one template
 * type, and the Andrews pitchfork reuses the Fibonacci time-extension template type.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IChannelObjectTemplates
    {
        IChannelObjectTemplate RegressionLine
        {
            get;
        }

        IDeviationChannelTemplate StandardDeviationChannel
        {
            get;
        }

        IDeviationChannelTemplate StandardErrorChannel
        {
            get;
        }

        IExtendingChannelTemplate RaffRegressionChannel
        {
            get;
        }

        IExtendibleLineTemplate EquidistantChannel
        {
            get;
        }

        IFibonacciTimeExtensionTemplate AndrewsPitchfork
        {
            get;
        }
    }
}
