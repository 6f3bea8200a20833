/*
 * Serializable snapshot of a trading system manager: its path plus the saved state of each trading
 * system it holds.
 */
using SolnoTix.Charts.Services.Indicators.DTO;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [System.Serializable]
    public class TradingSystemManagerState
    {
        public string Path { get; set; }
        public TradingSystemState[] Indicators { get; set; }
    }
}
