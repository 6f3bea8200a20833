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
    public partial class InstrumentChartView : UserControl, IDockableView
    {
        private ChartView _chart;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentChartView"/> class: the chart's tool bar above the
        /// place of the chart.
        /// </summary>
        public InstrumentChartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the chart of <paramref name="model"/>, built by <paramref name="bootstrapper"/>.
        /// </summary>
        public void Init(IInstrumentChartViewModel model, ChartBootstrapper bootstrapper)
        {
            _chart = new ChartView();
            ChartHost.Content = _chart;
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
            ChartHost.Content = null;
        }
    }
}
