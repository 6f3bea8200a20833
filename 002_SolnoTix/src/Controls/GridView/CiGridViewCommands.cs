/*
 * Offers four static commands that take the target RadGridView as their parameter. One starts
 * inserting a new row. The other three export the grid to PDF, Excel or HTML through a shared
 * IGridExporter, which the static constructor resolves from the service locator. Word and CSV
 * formats are not offered here.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.UI;

namespace SolnoTix.Controls.GridView
{
    public static class CiGridViewCommands
    {
        private static readonly IGridExporter Exporter;

        public static IDelegateCommand<Telerik.Windows.Controls.RadGridView> InsertRow { get; private set; }
        public static IDelegateCommand<Telerik.Windows.Controls.RadGridView> ExportPdf { get; private set; }
        public static IDelegateCommand<Telerik.Windows.Controls.RadGridView> ExportExcel { get; private set; }
        public static IDelegateCommand<Telerik.Windows.Controls.RadGridView> ExportHtml { get; private set; }

        /// <summary>
        /// This runs the first time any member is touched. ServiceLocator.Current must already be
        /// configured with an IGridExporter by then, or the type fails to initialise.
        /// </summary>
        static CiGridViewCommands()
        {
            ExportPdf = new DelegateCommandEx<RadGridView>(OnExportPdf);
            ExportExcel = new DelegateCommandEx<RadGridView>(OnExportExcel);
            ExportHtml = new DelegateCommandEx<RadGridView>(OnExportHtml);
            InsertRow = new DelegateCommandEx<RadGridView>(OnInsertRow);

            Exporter = ServiceLocator.Current.GetInstance<IGridExporter>();
        }

        private static void OnInsertRow(RadGridView grid)
        {
            grid.BeginInsert();
        }

        private static void OnExportPdf(RadGridView grid)
        {
            DoExport(grid, ExportFormat.Pdf);
        }

        private static void OnExportExcel(RadGridView grid)
        {
            DoExport(grid, ExportFormat.Excel);
        }

        private static void OnExportHtml(RadGridView grid)
        {
            DoExport(grid, ExportFormat.Html);
        }

        /// <summary>
        /// Because this is async void, the command returns as soon as Export reaches its first
        /// await, and no caller can await the result. The exporter handles the save dialog and
        /// error reporting itself.
        /// </summary>
        private static async void DoExport(RadGridView grid, ExportFormat format)
        {
            await Exporter.Export(grid, new ExportSettings() { Format = format });
        }
    }
}
