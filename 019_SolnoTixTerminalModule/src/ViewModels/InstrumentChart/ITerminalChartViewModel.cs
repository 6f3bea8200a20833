/*
 * Combines an instrument chart, a dockable panel and an alert runtime into the terminal chart view
 * model. It adds the chart's instrument, settable linked-mode and amalgamated-position toggles,
 * indicator orders, alert commands, and a lookup for the running strategy.
 */
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public interface ITerminalChartViewModel : IInstrumentChartViewModel, IDockableViewModel, IAlertRuntime
    {
        IInstrumentViewModel InstrumentViewModel { get; }
        bool LinkedMode { get; set; }
        IIndicatorOrderManager IndicatorOrderManager { get; }
        IAlertCommands AlertCommands { get; }
        IDelegateCommand<object> ShowObjectCommand { get; }
        bool ShowAmalgamatePositions { get; set; }
        IDelegateCommand SeparateLabelsCommand { get; }
        ITradingSystemAdapter GetRunningStrategy();
        /// <summary>
        /// The price argument may be null in both methods, and direction selects the order side.
        /// </summary>
        void CreateOcoOrder(decimal? triggerPrice, OrderDirection direction);
        void CreateConditionalOrder(decimal? initialPrice, OrderDirection direction);
    }
}
