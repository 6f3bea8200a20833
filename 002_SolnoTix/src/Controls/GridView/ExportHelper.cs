/*
 * Turns a RadGridView's data into a spreadsheet Workbook filled cell by cell, a stream written by
 * the grid's own exporter, or a RadDocument imported from an HTML export. For HTML only, a
 * temporary ElementExporting handler sends each element to FormatHtmlElement, which styles it from
 * PrintSettings, and is detached after the export so repeated calls don't stack handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;
using Color = System.Windows.Media.Color;

namespace SolnoTix.Controls.GridView
{
    public static class ExportHelper
    {
        public static Workbook CreateWorkbook(this RadGridView grid)
        {
            var workbook = new Workbook();

            var worksheet = workbook.Worksheets.Add();
            FillWorksheet(grid, worksheet);

            return workbook;
        }

        /// <summary>
        /// Header goes to row 0, item i to row i + 1, and the footer right after the last item, so
        /// with 3 items it lands on row 4; header and footer rows are written even when the grid
        /// hides them.
        /// </summary>
        public static void FillWorksheet(RadGridView grid, Worksheet worksheet)
        {
            // Header
            FillCells(grid, worksheet, (c, i) => GetEmbeddedText(c.Header), 0);

            // Content
            for (var i = 0; i < grid.Items.Count; i++)
            {
                // FillCells passes the row index as the second argument, so index - 1 maps row i +
                // 1 back to item i.
                FillCells(grid, worksheet, (col, index) => col.GetValueForItem(grid.Items[index - 1]), i + 1);
            }

            // Footer
            FillCells(grid, worksheet, (c, i) => GetEmbeddedText(c.Footer), grid.Items.Count + 1);
        }

        /// <summary>
        /// A TextBlock header or footer yields its text; any other object, a plain string or null
        /// included, is returned as is.
        /// </summary>
        private static object GetEmbeddedText(object control)
        {
            var text = control as TextBlock;
            if (text != null)
                return text.Text;

            return control;
        }

        /// <summary>
        /// Only visible bound columns get a cell, packed left with no gaps: with columns [visible
        /// bound, unbound, hidden bound, visible bound] the values land in sheet columns 0 and 1.
        /// </summary>
        private static void FillCells(RadGridView grid, Worksheet worksheet, Func<GridViewBoundColumnBase, int, object> getValue, int rowIndex)
        {
            var visibleIndex = 0;
            for (var j = 0; j < grid.Columns.Count; j++)
            {
                var boundColumn = grid.Columns[j] as GridViewBoundColumnBase;
                if (boundColumn == null || !boundColumn.IsVisible)
                    continue;

                var cell = worksheet.Cells[rowIndex, visibleIndex];
                // The "@" text format keeps values as the strings built here instead of parsing
                // them as numbers or dates; string.Format turns null into an empty string.
                cell.SetFormat(new CellValueFormat("@"));
                cell.SetValue(string.Format("{0}", getValue(boundColumn, rowIndex)));
                visibleIndex++;
            }
        }

        /// <summary>
        /// For HTML the styling handler is attached before Export and removed right after, since
        /// the synchronous export has finished by then.
        /// </summary>
        public static void ExportToStream(this RadGridView grid, Stream stream, ExportFormat exportFormat, PrintSettings settings = null)
        {
            EventHandler<GridViewElementExportingEventArgs> stylingHandler = null;
            if (exportFormat == ExportFormat.Html)
            {
                stylingHandler = (s, e) => FormatHtmlElement(e, settings);
                grid.ElementExporting += stylingHandler;
            }

            // The project's ExportFormat is mapped to Telerik's by member name, so Enum.Parse
            // throws for any member without a same-named Telerik counterpart.
            grid.Export(
                stream,
                new GridViewExportOptions
                {
                    Format = (Telerik.Windows.Controls.ExportFormat)Enum.Parse(typeof(Telerik.Windows.Controls.ExportFormat), exportFormat.ToString()),
                    ShowColumnFooters = grid.ShowColumnFooters,
                    ShowColumnHeaders = grid.ShowColumnHeaders,
                    ShowGroupFooters = grid.ShowGroupFooters,
                });

            if (exportFormat == ExportFormat.Html)
            {
                grid.ElementExporting -= stylingHandler;
            };
        }

        /// <summary>
        /// The task completes with the same stream only when the grid invokes the completion
        /// callback, which is also where the HTML handler is detached, marking the end of the
        /// export.
        /// </summary>
        public static Task<Stream> ExportToStreamAsync(this RadGridView grid, Stream stream, ExportFormat exportFormat, PrintSettings settings = null)
        {
            EventHandler<GridViewElementExportingEventArgs> stylingHandler = null;
            if (exportFormat == ExportFormat.Html)
            {
                stylingHandler = (s, e) => FormatHtmlElement(e, settings);
                grid.ElementExporting += stylingHandler;
            }

            var task = new TaskCompletionSource<Stream>();
            grid.ExportAsync(
                stream,
                () =>
                {
                    if (exportFormat == ExportFormat.Html)
                    {
                        grid.ElementExporting -= stylingHandler;
                    }

                    task.TrySetResult(stream);
                },
                new GridViewExportOptions
                {
                    Format = (Telerik.Windows.Controls.ExportFormat)Enum.Parse(typeof(Telerik.Windows.Controls.ExportFormat), exportFormat.ToString()),
                    ShowColumnFooters = grid.ShowColumnFooters,
                    ShowColumnHeaders = grid.ShowColumnHeaders,
                    ShowGroupFooters = grid.ShowGroupFooters,
                },
                false);

            return task.Task;
        }

        /// <summary>
        /// Rewinding to position 0 lets the importer read the HTML from its start; the stream is
        /// disposed once the document is built.
        /// </summary>
        public static RadDocument CreateDocument(this RadGridView grid, PrintSettings settings)
        {
            using (var stream = new MemoryStream())
            {
                ExportToStream(grid, stream, ExportFormat.Html, settings);
                stream.Position = 0;

                var provider = new HtmlFormatProvider();
                var document = provider.Import(stream);

                return document;
            }
        }

        public static async Task<RadDocument> CreateDocumentAsync(this RadGridView grid, PrintSettings settings)
        {
            using (var stream = new MemoryStream())
            {
                await ExportToStreamAsync(grid, stream, ExportFormat.Html, settings);
                stream.Position = 0;

                var provider = new HtmlFormatProvider();
                var document = provider.Import(stream);

                return document;
            }
        }

        /// <summary>
        /// The cast relies on the handler being attached only for HTML export. Tables lose their
        /// border and take the settings font size; header, group header and data rows get their
        /// backgrounds; other elements keep the exporter's defaults.
        /// </summary>
        private static void FormatHtmlElement(GridViewElementExportingEventArgs e, PrintSettings settings)
        {
            var visualParameters = (GridViewHtmlVisualExportParameters)e.VisualParameters;

            switch (e.Element)
            {
                case ExportElement.Table:

                    visualParameters.Attributes["border"] = "0";
                    visualParameters.FontSize = settings.FontSize;

                    break;

                case ExportElement.HeaderRow:

                    var hBackground = settings.HeaderBackground;
                    visualParameters.SetBackground(hBackground);

                    break;

                case ExportElement.GroupHeaderRow:

                    var ghbackground = settings.GroupHeaderBackground;
                    visualParameters.SetBackground(ghbackground);

                    break;

                case ExportElement.Row:

                    var cbackground = settings.RowBackground;
                    visualParameters.SetBackground(cbackground);
                    break;
            }
        }

        private static void SetBackground(this GridViewHtmlVisualExportParameters p, Color color)
        {
            p.Styles.Add("background-color", color.ToHtml());
        }

        /// <summary>
        /// WPF Color.ToString gives #AARRGGBB, and removing the two characters after # drops the
        /// alpha: #80336699 becomes #336699, so transparency is lost.
        /// </summary>
        private static string ToHtml(this Color color)
        {
            return color.ToString().Remove(1, 2);
        }
    }
}
