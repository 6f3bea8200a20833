// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the writer of .xlsx files, here through EPPlus.
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using Telerik.Windows.Documents.Spreadsheet.Model;

    /// <summary>
    /// Writes a workbook as an Excel .xlsx file.
    /// </summary>
    public class XlsxFormatProvider
    {
        /// <summary>
        /// Writes the workbook to the stream.
        /// </summary>
        public void Export(Workbook workbook, Stream output)
        {
            using (var package = new ExcelPackage())
            {
                foreach (var sheet in workbook.Worksheets)
                {
                    var target = package.Workbook.Worksheets.Add(sheet.Name);
                    foreach (var used in sheet.Cells.Used)
                    {
                        var cell = target.Cells[used.Key.RowIndex + 1, used.Key.ColumnIndex + 1];
                        // Only each cell's value, number format and text colour reach the file
                        // here, unlike Telerik's own writer, which also writes cell fills, borders
                        // and other styles; cells are 1-based in EPPlus.
                        cell.Value = used.Value.Value;
                        if (used.Value.Format != null)
                        {
                            cell.Style.Numberformat.Format = used.Value.Format.FormatString;
                        }

                        if (used.Value.ForeColor != null)
                        {
                            cell.Style.Font.Color.SetColor(used.Value.ForeColor.Argb);
                        }
                    }

                    var number = 0;
                    foreach (var image in sheet.Shapes.Where(s => s.ImageSource != null))
                    {
                        using (var bitmap = Image.FromStream(new MemoryStream(image.ImageSource.Data)))
                        {
                            ExcelPicture picture = target.Drawings.AddPicture("Image" + ++number, bitmap);
                            picture.SetPosition(image.CellIndex.RowIndex, (int)image.OffsetY, image.CellIndex.ColumnIndex, (int)image.OffsetX);
                        }
                    }

                    foreach (var column in sheet.AutoFitColumns)
                    {
                        target.Column(column + 1).AutoFit();
                    }
                }

                package.SaveAs(output);
            }
        }
    }
}
