/*
 * Exports or prints a RadGridView. Export first maps the format to a file extension and a
 * save-dialog filter and asks the user for a path. If a path comes back, DoExport writes the file:
 * Excel, CSV and HTML on the calling thread, Word and PDF through a built RadDocument that is laid
 * out and saved on a worker thread. Errors are logged and shown in an error box, not rethrown.
 * Print hosts a read-only rich text box in an invisible window and prints from it.
 */
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Tasks;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.FormatProviders.Pdf;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.UI;


namespace SolnoTix.Controls.GridView
{
    public class GridExporter : LocalizableObject, IGridExporter
    {
        private readonly IInteractionService _interactionService;
        private readonly ILogger _logger;

        public GridExporter(IInteractionService interactionService, ILogger logger, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            _interactionService = interactionService;
            _logger = logger;
        }

        public Task Export(RadGridView grid, ExportSettings settings)
        {
            string extension = null;
            string filter = null;
            // Each format gets an extension and a "description|pattern" filter for the dialog. For
            // a format outside these five cases both stay null, and DoExport's default branch then
            // throws, which its general catch turns into the system-fail error box.
            switch (settings.Format)
            {
                case ExportFormat.Pdf:
                    extension = "pdf";
                    filter = "Adobe PDF Document (*.pdf)|*.pdf";
                    break;

                case ExportFormat.Excel:
                    extension = "xlsx";
                    filter = "Excel Workbook (*.xlsx)|*.xlsx";
                    break;

                case ExportFormat.Word:
                    extension = "docx";
                    filter = "Word Document (*.docx)|*.docx";
                    break;

                case ExportFormat.Csv:
                    extension = "csv";
                    filter = "CSV (Comma delimited) (*.csv)|*.csv";
                    break;

                case ExportFormat.Html:
                    extension = "html";
                    filter = "Web Page (*.html)|*.html";
                    break;
            }

            // settings.FileName is passed as the suggested name. A null result means the dialog
            // was cancelled, so an already completed task is returned and nothing is written.
            var fileName = _interactionService.ShowSaveDialog(extension, filter, settings.FileName);

            if (fileName != null)
            {
                return DoExport(fileName, grid, settings);
            }

            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// The document is built from the grid with the print settings. The rich text box is placed
        /// in a window of zero size and zero opacity, so it has a live window while printing
        /// without anything showing. The PrintCompleted handler closes that window again.
        /// </summary>
        public void Print(RadGridView grid, PrintSettings settings)
        {
            var radRichTextBox = CreateRadRichTextBox(grid, settings);
            var inivsibleWindow = new RadWindow { Height = 0, Width = 0, Opacity = 0, Content = radRichTextBox };
            radRichTextBox.PrintCompleted += delegate { inivsibleWindow.Close(); };

            inivsibleWindow.Show();
            radRichTextBox.Print("MyDocument");
        }

        /// <summary>
        /// Excel, CSV and HTML write the file synchronously before the first await. Only Word and
        /// PDF go through ExportToDocument. Every exception from either route ends in one of the
        /// two catch blocks below.
        /// </summary>
        private async Task DoExport(string fileName, RadGridView grid, ExportSettings settings)
        {
            try
            {
                switch (settings.Format)
                {
                    case ExportFormat.Excel:
                        {
                            var workbook = ExportHelper.CreateWorkbook(grid);
                            // If no workbook is produced, no file is created and the export ends
                            // silently.
                            if (workbook != null)
                            {
                                using (var stream = File.Create(fileName))
                                {
                                    new XlsxFormatProvider().Export(workbook, stream);
                                }
                            }
                            break;
                        }
                    case ExportFormat.Csv:
                        {
                            using (var stream = File.Create(fileName))
                            {
                                ExportHelper.ExportToStream(grid, stream, ExportFormat.Csv);
                            }
                            break;
                        }
                    case ExportFormat.Html:
                        {
                            using (var stream = File.Create(fileName))
                            {
                                ExportHelper.ExportToStream(grid, stream, ExportFormat.Html, settings);
                            }
                            break;
                        }

                    case ExportFormat.Word:
                        await ExportToDocument(grid, fileName, settings, new DocxFormatProvider());
                        break;

                    case ExportFormat.Pdf:
                        await ExportToDocument(grid, fileName, settings, new PdfFormatProvider());
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("settings");
                }
            }
            catch (IOException ex)
            {
                // File problems such as a locked or missing path are logged at info level, and
                // their own message is shown to the user.
                _logger.Info(ex.ToString());
                _interactionService.ShowErrorBox(ex.Message);
            }

            catch (Exception ex)
            {
                // Any other failure is logged as a warning, and the user sees only the localized
                // "GridExport_SystemFail" text.
                _logger.Warning(ex.ToString());
                _interactionService.ShowErrorBox(GetString("GridExport_SystemFail", false));
            }
        }

        /// <summary>
        /// The document is built on the calling thread because it reads the grid. Adding the title,
        /// laying out and writing the file then run inside Task.Run. The caller awaits the returned
        /// task, so errors from that work reach DoExport's catch blocks.
        /// </summary>
        private static Task ExportToDocument(RadGridView grid, string fileName, ExportSettings settings, IDocumentFormatProvider provider)
        {
            var document = ExportHelper.CreateDocument(grid, settings);
            if (document != null)
            {
                return Task.Run(() =>
                {
                    // A non-blank title becomes a new first paragraph, placed before the first
                    // block of the first section.
                    if (!string.IsNullOrWhiteSpace(settings.Title))
                    {
                        var paragraph = new Paragraph();
                        paragraph.Inlines.Add(new Span(settings.Title));
                        var section = document.Sections.First;
                        section.Blocks.AddBefore(section.Blocks.First, paragraph);
                    }

                    // Paged layout is measured with the largest document size and arranged at the
                    // desired size, so the document is laid out before the provider writes it.
                    document.LayoutMode = DocumentLayoutMode.Paged;
                    document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
                    document.Arrange(new RectangleF(PointF.Empty, document.DesiredSize));
                    using (var stream = File.Create(fileName))
                    {
                        provider.Export(document, stream);
                    }
                });
            }

            return null;
        }

        /// <summary>
        /// A read-only, paged box with selection and spell checking turned off, used only for
        /// printing.
        /// </summary>
        private static RadRichTextBox CreateRadRichTextBox(RadGridView grid, PrintSettings settings)
        {
            return new RadRichTextBox
            {
                IsReadOnly = true,
                LayoutMode = DocumentLayoutMode.Paged,
                IsSelectionEnabled = false,
                IsSpellCheckingEnabled = false,
                Document = ExportHelper.CreateDocument(grid, settings)
            };
        }
    }
}
