/*
 * Gives an object status text for display.
 */
namespace CydaFen.DeveloperModule.Core
{
    public interface IHasStatus
    {
        string StatusText { get; }
    }
}
