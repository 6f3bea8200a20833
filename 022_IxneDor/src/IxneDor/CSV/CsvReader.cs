namespace IxneDor.CSV
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Reads delimited text record by record. Values may be put in quotes, with quotes inside
    /// doubled; quoted values may hold the delimiter and line breaks. Blank lines are skipped.
    /// </summary>
    public sealed class CsvReader : IDisposable
    {
        private const char Quote = '"';

        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private readonly char _delimiter;
        private string[] _headers;
        private string[] _current = new string[0];

        /// <summary>
        /// Creates a reader over the text; with <paramref name="hasHeaders"/> the first record holds
        /// the column names.
        /// </summary>
        public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
        {
            this._reader = reader ?? throw new ArgumentNullException(nameof(reader));
            this._hasHeaders = hasHeaders;
            this._delimiter = delimiter;
        }

        /// <summary>
        /// The value of the given column of the current record; an empty string for a column the
        /// record does not have.
        /// </summary>
        public string this[int index] => index >= 0 && index < this._current.Length ? this._current[index] : string.Empty;

        /// <summary>
        /// Guesses the delimiter from the first <paramref name="rowCount"/> lines: the candidate that
        /// occurs the same, non-zero number of times in each line wins (the most frequent one when
        /// several do); otherwise the one that occurs most often; otherwise the first candidate.
        /// </summary>
        public static char Detect(TextReader reader, int rowCount, IList<char> candidates)
        {
            var lines = new List<string>();
            string line;
            while (lines.Count < rowCount && (line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                    lines.Add(line);
            }

            if (lines.Count == 0 || candidates.Count == 0)
                return candidates.FirstOrDefault();

            var counts = candidates.ToDictionary(c => c, c => lines.Select(l => l.Count(ch => ch == c)).ToArray());
            var consistent = candidates
                .Where(c => counts[c][0] > 0 && counts[c].All(n => n == counts[c][0]))
                .OrderByDescending(c => counts[c][0])
                .ToArray();
            if (consistent.Length > 0)
                return consistent[0];

            var best = candidates.OrderByDescending(c => counts[c].Sum()).First();
            return counts[best].Sum() > 0 ? best : candidates[0];
        }

        /// <summary>
        /// The column names (read from the first record when the reader has headers); empty otherwise.
        /// </summary>
        public string[] GetFieldHeaders()
        {
            this.EnsureHeaders();
            return this._headers;
        }

        /// <summary>
        /// Moves to the next record; false at the end of the text.
        /// </summary>
        public bool ReadNextRecord()
        {
            this.EnsureHeaders();
            var record = this.ReadRecord();
            if (record == null)
                return false;

            this._current = record;
            return true;
        }

        /// <summary>
        /// Closes the text.
        /// </summary>
        public void Dispose()
        {
            this._reader.Dispose();
        }

        private void EnsureHeaders()
        {
            if (this._headers != null)
                return;

            this._headers = this._hasHeaders ? this.ReadRecord() ?? new string[0] : new string[0];
        }

        private string[] ReadRecord()
        {
            string line;
            do
            {
                line = this._reader.ReadLine();
                if (line == null)
                    return null;
            }
            while (line.Trim().Length == 0);

            var fields = new List<string>();
            var value = new StringBuilder();
            var inQuotes = false;
            var i = 0;
            while (true)
            {
                if (i >= line.Length)
                {
                    if (inQuotes)
                    {
                        var next = this._reader.ReadLine();
                        if (next != null)
                        {
                            value.Append(Environment.NewLine);
                            line = next;
                            i = 0;
                            continue;
                        }
                    }

                    fields.Add(value.ToString());
                    return fields.ToArray();
                }

                var ch = line[i];
                if (inQuotes)
                {
                    if (ch == Quote)
                    {
                        if (i + 1 < line.Length && line[i + 1] == Quote)
                        {
                            value.Append(Quote);
                            i++;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        value.Append(ch);
                    }
                }
                else if (ch == Quote && value.ToString().Trim().Length == 0)
                {
                    value.Clear();
                    inQuotes = true;
                }
                else if (ch == this._delimiter)
                {
                    fields.Add(value.ToString());
                    value.Clear();
                }
                else
                {
                    value.Append(ch);
                }

                i++;
            }
        }
    }
}
