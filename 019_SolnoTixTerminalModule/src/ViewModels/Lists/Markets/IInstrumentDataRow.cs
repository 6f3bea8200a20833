/*
 * One row of a market list: market id, name, the instrument view model behind it, a selection
 * flag, and a way to unsubscribe.
 */
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public interface IInstrumentDataRow
    {
        int MarketId { get; }
        string Name { get; }
        IInstrumentViewModel Data { get; }
        bool IsSelected { get; set; }

        void Unsubscribe();
    }
}
