/*
 * Declares one parameterless per-tick hook, so implementers fetch their own data.
 */
namespace SolnoTix.TerminalModule.Business.Alerts
{
    public interface IAlertEvaluatorService
    {
        void OnTick();
    }
}
