/*
 * Declares a ticketless measurement lifecycle: start, stop, pause and continue.
 */
namespace SolnoTix.Services.Performance
{
    public interface IKpiServiceBase
    {
        void Start();
        void Stop();
        void Pause();
        void Continue();
    }
}
