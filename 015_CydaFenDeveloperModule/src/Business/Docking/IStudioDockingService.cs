/*
 * Extends IDockingService with studio-specific pane operations: opening or finding a RadPane from
 * a PanelInfo, finding the editor view model for a code package, opening a chart view model for a
 * DataSeries, and a boolean CanClose query.
 */
namespace CydaFen.DeveloperModule.Business.Docking
{
    using IxneDor;
    using GALVENO.UI;
    using GALVENO.UI.Interfaces;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using ViewModels;
    using ViewModels.InstrumentChart;
    using Business.QuoteStorage;

    public interface IStudioDockingService : IDockingService
    {
        RadPane OpenDocument(PanelInfo info);

        RadPane FindPanel(PanelInfo info);

        IAlgoEditorViewModel FindEditorPanel(SolnoTix.Algo.Core.Interfaces.ICodePackage package);

        IDataChartViewModel OpenChart(DataSeries series);

        bool CanClose();
    }
}
