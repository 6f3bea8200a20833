/*
 * Declares the read-only inputs for an alert: market, optional initial price, origin.
 */
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public interface IAlertParameters
    {
        int MarketId { get; }
        decimal? InitialPrice { get; }
        Origin Origin { get; }
    }
}
