/*
 * A trigger series that also carries a display name.
 */
namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ITrigger : ITriggerBase
    {
        string Name { get; }
    }
}
