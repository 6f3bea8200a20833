using System.Windows.Controls;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Views;
using CydaFen.DeveloperModule.Business;
using CydaFen.DeveloperModule.ViewModels.InstrumentChart;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// A chart panel of the studio: shows the chart of one stored data series, built by the studio's chart bootstrapper.
    /// </summary>
    public class DataChartView : UserControl, IDockableView
    {
        private ChartView _chart;

        /// <summary>
        /// Shows the chart of <paramref name="model"/>.
        /// </summary>
        public DataChartView(DataChartViewModel model)
        {
            this._chart = new ChartView();
            this.Content = this._chart;
            this.DataContext = model;
            this._chart.Init(new StudioChartBootstrapper(), model);
        }

        /// <summary>
        /// Called when the pane closes: releases the chart.
        /// </summary>
        public void OnClose()
        {
            this._chart?.OnClose();
            this._chart = null;
            this.Content = null;
        }
    }
}
