/*
 * Holds the per-bar simulated trade rows for display, rebuilding them through `Initialize` and
 * sharing one localization registry with every row.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class SimulatedTradesViewModel : ViewModelBase
  {
    public ObservableCollectionEx<SimulatedTradeDataRow> Items { get; }

    public SimulatedTradesViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
    {
      Items = AddChild(new ObservableCollectionEx<SimulatedTradeDataRow>());
    }

    public void Initialize(IEnumerable<SimulatedTrade> trades)
    {
      // Each call replaces the rows with one per trade, in the given order.
      Items.Init(trades.Select(e => new SimulatedTradeDataRow(LocalizationRegistry, e)));
    }
  }
}
