namespace IxneDor.CSV
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Writes a <see cref="CsvFile"/> as comma-separated text. Values holding the separator, a
    /// quote or a line break are put in quotes, with quotes inside doubled.
    /// </summary>
    public sealed class CsvWriter : IDisposable
    {
        private const char Separator = ',';
        private const char Quote = '"';

        private TextWriter _writer;

        /// <summary>
        /// Writes the header row (when there is one) and every record to the file, replacing it.
        /// </summary>
        public void WriteCsv(CsvFile file, string fileName)
        {
            this.Dispose();
            this._writer = new StreamWriter(fileName, false, Encoding.UTF8);

            if (file.Headers.Count > 0)
                this.WriteRow(file.Headers);

            foreach (var record in file.Records)
                this.WriteRow(record.Fields);

            this._writer.Flush();
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            this._writer?.Dispose();
            this._writer = null;
        }

        private void WriteRow(IEnumerable<string> fields)
        {
            this._writer.WriteLine(string.Join(Separator.ToString(), fields.Select(Escape)));
        }

        private static string Escape(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            if (value.IndexOfAny(new[] { Separator, Quote, '\r', '\n' }) < 0)
                return value;

            return Quote + value.Replace("\"", "\"\"") + Quote;
        }
    }
}
