/*
 * Holds the back-test summary for display: starting and ending cash plus one localizable row per
 * metric. A caller fills it through `Initialize`, which builds the rows in the order the metrics
 * are enumerated. The same localization registry is passed to every row.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class ResultsPresentationViewModel : ViewModelBase
  {
    private decimal _startingCash;
    private decimal _endingCash;

    public ObservableCollectionEx<ResultsPresentationDataRow> Items { get; }

    public decimal StartingCash
    {
      get { return _startingCash; }
      set { Set(ref _startingCash, value); }
    }

    public decimal EndingCash
    {
      get { return _endingCash; }
      set { Set(ref _endingCash, value); }
    }

    public ResultsPresentationViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
    {
      Items = AddChild(new ObservableCollectionEx<ResultsPresentationDataRow>());
    }

    public void Initialize(decimal startingCash, decimal endingCash, IEnumerable<Metric> metrics)
    {
      StartingCash = startingCash;
      EndingCash = endingCash;
      // Each call rebuilds the rows from `metrics`, one per item, keeping their order.
      Items.Init(metrics.Select(arg => new ResultsPresentationDataRow(arg, LocalizationRegistry)));
    }
  }
}
