/*
 * Converts a back-test view model into a Telerik spreadsheet Workbook asynchronously. The exporter
 * is IDisposable, so its owner should dispose it once exporting is done.
 */
using System;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public interface IBackTestDataExporter : IDisposable
    {
        Task<Workbook> Export(BackTestViewModel model);
    }
}
