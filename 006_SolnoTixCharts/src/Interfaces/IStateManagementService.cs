/*
 * Contravariant state contract, so a handler of a base type accepts derived states.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface IStateManagementService<in T>
    {
        void RestoreState(T state);

        void FillState(T state);
    }
}
