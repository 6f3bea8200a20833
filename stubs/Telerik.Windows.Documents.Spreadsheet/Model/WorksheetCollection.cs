// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the sheets of a workbook.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The sheets of a workbook, in order.
    /// </summary>
    public class WorksheetCollection : ReadOnlyCollection<Worksheet>
    {
        internal WorksheetCollection()
            : base(new System.Collections.Generic.List<Worksheet>())
        {
        }

        /// <summary>
        /// Adds a sheet named Sheet1, Sheet2...
        /// </summary>
        public Worksheet Add()
        {
            var sheet = new Worksheet("Sheet" + (this.Count + 1));
            this.Items.Add(sheet);
            return sheet;
        }
    }
}
