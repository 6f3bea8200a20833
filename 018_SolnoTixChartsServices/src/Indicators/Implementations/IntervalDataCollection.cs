/*
 * Keeps price bars keyed and ordered by Date, at most one bar per date, and exposes them as a
 * PriceBar list and as IDatePoint items. Each change to the sorted storage raises an Item[]
 * property notification, Count where the size can change, and a CollectionChanged event: Add,
 * Replace or Remove at the bar's sorted position, or Reset on Clear. Bars can be loaded from an
 * XML file or from a CSV file with date, open, high, low, close and an optional time column, and
 * saved as XML.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Interfaces;
    using IxneDor.CSV;
    using IxneDor.Core;
    using IxneDor.Helpers;
    using SolnoTix.Charts.Services.Indicators.Interfaces;

    [Serializable]
    public sealed class IntervalDataCollection : ObjectBase, IList<PriceBar>, IDataSeriesCollection
    {
        /// <summary>
        /// Sorted by key, so integer positions follow date order; adding a bar with an earlier date
        /// moves every later bar up one position.
        /// </summary>
        private readonly SortedList<DateTime, PriceBar> _storage = new SortedList<DateTime, PriceBar>();

        /// <summary>
        /// Setting by date replaces the bar with that date or adds a new one; the event reports
        /// Replace with the old bar or Add, at the sorted position, and only an add raises Count.
        /// </summary>
        public PriceBar this[DateTime index]
        {
            get
            {
                return _storage[index];
            }
            set
            {
                PriceBar old;
                bool existed = _storage.TryGetValue(index, out old);
                _storage[index] = value;
                int position = _storage.IndexOfKey(index);
                if (existed)
                {
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, position));
                }
                else
                {
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value, position));
                }
            }
        }

        public IntervalDataCollection()
        {
        }

        /// <summary>
        /// Goes through Add, so a later bar with an already-seen date is dropped.
        /// </summary>
        public IntervalDataCollection(IEnumerable<PriceBar> data)
        {
            foreach (var item in data)
            {
                Add(item);
            }
        }

        public bool TryGetValue(DateTime key, out PriceBar value)
        {
            return _storage.TryGetValue(key, out value);
        }

        public static IntervalDataCollection LoadFromFile(string fileName)
        {
            // Only an exact ".xml" extension selects XML deserialization; anything else, ".XML"
            // included, is read as CSV.
            if (Path.GetExtension(fileName) == ".xml")
                return TypeSerializer<IntervalDataCollection>.FromXmlFile(fileName);
            return LoadFromCsvFile(fileName);
        }

        public static IntervalDataCollection LoadFromCsvFile(string fileName)
        {
            const string timeString = "time";
            const string openString = "open";
            const string closeString = "close";
            const string highString = "high";
            const string lowString = "low";
            const string dateString = "date";

            var data = new IntervalDataCollection();
            char delimiter;
            // The delimiter is sniffed among tab, comma and semicolon on a reader of its own,
            // which is disposed; the file is then opened again so the CSV reader starts from the
            // beginning.
            using (var reader = File.OpenText(fileName))
            {
                delimiter = CsvReader.Detect(reader, 5, new List<char> { '\t', ',', ';' });
            }
            using (var csv = new CsvReader(File.OpenText(fileName), true, delimiter))
            {
                var headers = csv.GetFieldHeaders();
                var dateIndex = headers.IndexOfIgnoreCase(dateString);
                var timeIndex = headers.IndexOfIgnoreCase(timeString);
                var openIndex = headers.IndexOfIgnoreCase(openString);
                var closeIndex = headers.IndexOfIgnoreCase(closeString);
                var highIndex = headers.IndexOfIgnoreCase(highString);
                var lowIndex = headers.IndexOfIgnoreCase(lowString);

                // Date, open, close, high and low are required; if any header is missing the
                // collection comes back empty rather than failing. Time is optional.
                if (dateIndex == -1 || openIndex == -1 ||
                    closeIndex == -1 || highIndex == -1 ||
                    lowIndex == -1)
                    return data;

                while (csv.ReadNextRecord())
                {
                    // A row that fails to parse, such as one throwing FormatException or
                    // OverflowException, is skipped silently, and Add drops any row whose
                    // timestamp is already present.
                    try
                    {
                        // With a time column the two fields are joined by a space before parsing,
                        // otherwise the date field must hold the whole timestamp; DateTime.Parse
                        // and decimal.Parse use the current culture.
                        var time = timeIndex == -1 ? DateTime.Parse(csv[dateIndex]) : DateTime.Parse(csv[dateIndex] + " " + csv[timeIndex]);
                        data.Add(new PriceBar
                            {
                                Open = decimal.Parse(csv[openIndex]),
                                Close = decimal.Parse(csv[closeIndex]),
                                High = decimal.Parse(csv[highIndex]),
                                Low = decimal.Parse(csv[lowIndex]),
                                Date = time
                            });
                    }
                    catch(SystemException)
                    {
                    }
                }
            }

            return data;
        }

        public void SaveToFile(string fileName)
        {
            TypeSerializer<IntervalDataCollection>.ToXmlFile(fileName, this);
        }

        public void AddRange(IEnumerable<PriceBar> data)
        {
            foreach (var item in data)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Walks the same values in date order, seen as IDatePoint.
        /// </summary>
        IEnumerator<IDatePoint> IEnumerable<IDatePoint>.GetEnumerator()
        {
            return _storage.Values.Cast<IDatePoint>().GetEnumerator();
        }

        public IEnumerator<PriceBar> GetEnumerator()
        {
            return _storage.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A bar whose Date is already stored is ignored without any notification; the DateTime
        /// indexer is the way to replace it.
        /// </summary>
        public void Add(PriceBar item)
        {
            if (_storage.Keys.Contains(item.Date))
            {
                return;
            }

            _storage.Add(item.Date, item);

            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _storage.IndexOfKey(item.Date)));
        }

        /// <summary>
        /// Casts, so an IDatePoint that is not a PriceBar throws InvalidCastException; the same
        /// holds for Contains and Remove through this interface.
        /// </summary>
        void ICollection<IDatePoint>.Add(IDatePoint item)
        {
            Add((PriceBar)item);
        }

        public void Clear()
        {
            _storage.Clear();
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        bool ICollection<IDatePoint>.Contains(IDatePoint item)
        {
            return Contains((PriceBar)item);
        }

        void ICollection<IDatePoint>.CopyTo(IDatePoint[] array, int arrayIndex)
        {
            _storage.Values.Cast<IDatePoint>().ToArray().CopyTo(array, arrayIndex);
        }

        bool ICollection<IDatePoint>.Remove(IDatePoint item)
        {
            return Remove((PriceBar)item);
        }

        /// <summary>
        /// Matches by Date only, so a different bar with the same date counts as contained.
        /// </summary>
        public bool Contains(PriceBar item)
        {
            return _storage.Keys.Contains(item.Date);
        }

        public void CopyTo(PriceBar[] array, int arrayIndex)
        {
            _storage.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes whatever bar holds item's Date; IndexOfKey is read before removal so the event
        /// can carry the position the bar had.
        /// </summary>
        public bool Remove(PriceBar item)
        {
            var index = _storage.IndexOfKey(item.Date);
            var result = _storage.Remove(item.Date);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));

            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            return result;
        }

        public int Count => _storage.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Unlike Contains and Remove, this searches the values by PriceBar equality, not by date.
        /// </summary>
        public int IndexOf(PriceBar item)
        {
            return _storage.Values.IndexOf(item);
        }

        /// <summary>
        /// Positions follow the dates, so inserting at a chosen index, like assigning by index, is
        /// not supported.
        /// </summary>
        public void Insert(int index, PriceBar item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            // Read before RemoveAt so the Remove event can carry the removed bar.
            var item = _storage.Values[index];
            _storage.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
        }

        public PriceBar this[int index]
        {
            get
            {
                return _storage.Values[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PriceBar[] ToArray()
        {
            return _storage.Values.ToArray();
        }

        /// <summary>
        /// Rebuilds through the enumerating constructor, so the copy has its own sorted storage and
        /// no event subscribers.
        /// </summary>
        public object Clone()
        {
            return new IntervalDataCollection(this);
        }


        #region INotifyCollectionChanged

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        #endregion
    }
}
