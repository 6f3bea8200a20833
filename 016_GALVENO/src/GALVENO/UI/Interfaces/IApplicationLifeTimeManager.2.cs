/*
 * Contract for starting the application, with two separate shutdown methods.
 */
namespace GALVENO.UI.Interfaces
{
    public interface IApplicationLifeTimeManager
    {
        void Shutdown();
        void Start();
        void SafeShutdown();
    }
}
