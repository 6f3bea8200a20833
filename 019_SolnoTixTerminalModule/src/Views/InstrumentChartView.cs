using System.Windows.Controls;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Views;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// A chart panel of the terminal. The view factory keeps a few of these for reuse: a view
    /// whose data context is null (its pane was closed) gets a new chart on the next Init.
    /// </summary>
    public class InstrumentChartView : UserControl, IDockableView
    {
        private ChartView _chart;

        /// <summary>
        /// Shows the chart of <paramref name="model"/>, built by <paramref name="bootstrapper"/>.
        /// </summary>
        public void Init(IInstrumentChartViewModel model, ChartBootstrapper bootstrapper)
        {
            _chart = new ChartView();
            Content = _chart;
            DataContext = model;
            _chart.Init(bootstrapper, model);
        }

        /// <summary>
        /// Called when the pane closes: releases the chart.
        /// </summary>
        public void OnClose()
        {
            _chart?.OnClose();
            _chart = null;
            Content = null;
        }
    }
}
