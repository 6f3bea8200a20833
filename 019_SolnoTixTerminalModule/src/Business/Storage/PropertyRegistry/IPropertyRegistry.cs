/*
 * Combines the common and chart property registries with terminal settings: a property view model,
 * saving global settings, and default trade amounts set as one array but read for a given market.
 */
using IxneDor.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;

namespace SolnoTix.TerminalModule.Business.Storage.PropertyRegistry
{
    public interface IPropertyRegistry : ICommonPropertyRegistry, IChartPropertyRegistry
    {
        PropertyViewModel Properties { get; }
        void SaveGlobalSettings();
        void SetDefaultTradeAmounts(decimal[] amounts);
        decimal[] GetDefaultTradeAmounts(IMarket market);
    }
}
