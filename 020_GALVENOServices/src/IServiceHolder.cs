/*
 * Holds and exposes a single service instance of type T.
 */
namespace GALVENO.Services
{
    public interface IServiceHolder<T>
    {
        T Service { get; }
    }
}
