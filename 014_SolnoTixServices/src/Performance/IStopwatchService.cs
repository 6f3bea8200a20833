/*
 * Declares timing keyed by any object: Start takes a key, and Stop with the same key returns a
 * nullable long.
 */
namespace SolnoTix.Services.Performance
{
    public interface IStopwatchService
    {
        void Start(object key);
        long? Stop(object key);
    }
}
