/*
 * Adds a display name to the series and property name that every trigger shares.
 */
namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITrigger: ITriggerBase
    {
        string Name { get; }
    }
}
