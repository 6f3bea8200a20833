namespace IxneDor.CSV
{
    using System.Collections.Generic;

    /// <summary>
    /// One row of a CSV file.
    /// </summary>
    public class CsvRecord
    {
        /// <summary>
        /// The values of the row, in column order.
        /// </summary>
        public List<string> Fields { get; } = new List<string>();
    }
}
