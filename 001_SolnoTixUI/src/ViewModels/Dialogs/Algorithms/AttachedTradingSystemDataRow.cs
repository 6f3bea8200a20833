/*
 * List row for a trading system attached to a chart. Market and interval names are copied from the
 * chart when the row is built, while IsItemStarted reads the adapter's AutoTradeEnabled live. Its
 * start/stop command forwards to the chart's trading systems model and then announces
 * IsItemStarted, which the dialog view model listens for.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Commands;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedTradingSystemDataRow : AttachedAlgorithmDataRow<ITradingSystemObject, ITradingSystemsViewModel>
    {
        public static readonly string IsItemStartedPropertyName = nameof(IsItemStarted);

        public string Interval { get; set; }

        public string Market { get; set; }

        public bool IsItemStarted => ChartObject.Adapter.AutoTradeEnabled;

        public IDelegateCommand StartStopCommand { get; }

        public AttachedTradingSystemDataRow(IInstrumentChartViewModel chart, ITradingSystemObject obj)
            : base(obj, chart.TradingSystemsModel, obj.FullName)
        {
            Market = chart.Market.Name;
            Interval = chart.SelectedInterval.FullName;
            StartStopCommand = new DelegateCommandEx(OnStartStopCommand, CanStartStopCommand);
        }

        private bool CanStartStopCommand()
        {
            // True only when the model exposes a start/stop command and that command accepts this
            // row's adapter.
            return !(Model.StartStopTradingSystemCommand == null || !Model.StartStopTradingSystemCommand.CanExecute(ChartObject.Adapter));
        }

        private void OnStartStopCommand()
        {
            if (Model.StartStopTradingSystemCommand == null) return;
            Model.StartStopTradingSystemCommand.Execute(ChartObject.Adapter);

            // Raised after Execute, so listeners read the new AutoTradeEnabled value.
            OnPropertyChanged(IsItemStartedPropertyName);
        }
    }
}
