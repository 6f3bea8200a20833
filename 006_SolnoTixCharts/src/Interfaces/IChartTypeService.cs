/*
 * Holds the chart's display style and bar type, along with a bar converter, a data exporter and an
 * inspection data provider. ChartType is the only settable member, and changes are announced
 * through INotifyPropertyChanged.
 */
using System.ComponentModel;

using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Interfaces
{
    public interface IChartTypeService : INotifyPropertyChanged
    {
        bool HasAlgorithms { get; }
        BarType BarType { get; }

        IBarConverter BarConverter { get; }
        ChartType ChartType { get; set; }
        IDataExporter DataExporter { get; }
        IInspectionDataProvider InspectionDataProvider { get; }
    }
}
