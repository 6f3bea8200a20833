// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a sheet of a workbook.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;

    /// <summary>
    /// A named sheet of cells and floating shapes.
    /// </summary>
    public class Worksheet
    {
        internal Worksheet(string name)
        {
            this.Name = name;
            this.Columns = new Columns(this);
        }

        /// <summary>
        /// The sheet's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The cells.
        /// </summary>
        public Cells Cells { get; } = new Cells();

        /// <summary>
        /// The columns.
        /// </summary>
        public Columns Columns { get; }

        /// <summary>
        /// The floating shapes (images).
        /// </summary>
        public Collection<FloatingImage> Shapes { get; } = new Collection<FloatingImage>();

        internal HashSet<int> AutoFitColumns { get; } = new HashSet<int>();
    }
}
