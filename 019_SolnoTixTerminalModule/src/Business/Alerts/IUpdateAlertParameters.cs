/*
 * Contract for the inputs of an alert update: the alert itself and the origin it comes from.
 */
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public interface IUpdateAlertParameters
    {
        Alert Alert { get; }
        Origin Origin { get; }
    }
}
