/*
 * Declares start, stop and abort for one counter; Stop returns a nullable long.
 */
namespace SolnoTix.Services.Performance.Counters
{
    public interface IPerformanceCounter
    {
        long? Stop();
        void Abort();
        void Start();
    }
}
