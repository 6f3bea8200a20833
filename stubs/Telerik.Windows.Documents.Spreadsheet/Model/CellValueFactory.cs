// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the maker of cell values.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// Makes typed cell values.
    /// </summary>
    public static class CellValueFactory
    {
        /// <summary>
        /// A number value.
        /// </summary>
        public static ICellValue Create(double value) => new NumberValue(value);

        private class NumberValue : ICellValue
        {
            public NumberValue(double value)
            {
                this.RawValue = value;
            }

            public object RawValue { get; }
        }
    }
}
