namespace IxneDor.CSV
{
    using System.Collections.Generic;

    /// <summary>
    /// A CSV table held in memory: an optional header row and the records.
    /// </summary>
    public class CsvFile
    {
        /// <summary>
        /// Column names; empty when the file has no header row.
        /// </summary>
        public List<string> Headers { get; } = new List<string>();

        /// <summary>
        /// The rows.
        /// </summary>
        public List<CsvRecord> Records { get; } = new List<CsvRecord>();
    }
}
