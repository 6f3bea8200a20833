/*
 * Holds ticks in a SortedList keyed by each tick's Date, so enumeration and positional indexes run
 * in chronological order and a timestamp can hold at most one tick. It presents them both as
 * IList<Tick> and, for chart code, as an IDataSeriesCollection of IDatePoint. Every change raises
 * PropertyChanged for "Count" and/or "Item[]", together with CollectionChanged carrying the tick's
 * sorted position. Files load either by XML deserialization or through a CSV parser that maps
 * columns by header name, while saving always writes XML. Positional insert and set are rejected,
 * because position follows the date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using IxneDor.CSV;
using IxneDor.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    [Serializable]
    public class TickDataCollection : IList<Tick>, IDataSeriesCollection, ICloneable, INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// Tick.Date is the key, so Add throws on a duplicate date while the DateTime indexer
        /// replaces the tick. Positions are ranks in date order and shift when an earlier tick is
        /// added or removed.
        /// </summary>
        private readonly SortedList<DateTime, Tick> _storage = new SortedList<DateTime, Tick>();

        #region Constructors
        public TickDataCollection()
        {
        }

        /// <summary>
        /// Adds one tick at a time through Add, so a duplicate date in data throws partway through
        /// the constructor.
        /// </summary>
        public TickDataCollection(IEnumerable<Tick> data)
        {
            AddRange(data);
        }

        #endregion

        #region Static Create methods
        /// <summary>
        /// The extension test is exact and case-sensitive: "ticks.XML" is handed to the CSV parser.
        /// </summary>
        public static TickDataCollection LoadFromFile(string fileName)
        {
            if (Path.GetExtension(fileName) == ".xml")
            {
                return TypeSerializer<TickDataCollection>.FromXmlFile(fileName);
            }

            return LoadFromCsvFile(fileName);
        }

        public bool TryGetValue(DateTime key, out Tick value)
        {
            return _storage.TryGetValue(key, out value);
        }
        #endregion

        /// <summary>
        /// Opens the file twice. The first reader only detects the separator among tab, comma and
        /// semicolon, and is disposed before the second reader parses the records.
        /// </summary>
        public static TickDataCollection LoadFromCsvFile(string fileName)
        {
            var result = new TickDataCollection();
            char separator;
            using (var reader = File.OpenText(fileName))
            {
                separator = CsvReader.Detect(reader, 5, new List<char> { '\t', ',', ';' });
            }
            using (var csv = new CsvReader(File.OpenText(fileName), true, separator))
            {
                var headers = csv.GetFieldHeaders();
                // Columns are found by header name, so column order does not matter.
                var dateIndex = headers.IndexOfIgnoreCase("date");
                var timeIndex = headers.IndexOfIgnoreCase("time");
                var askIndex = headers.IndexOfIgnoreCase("ask");
                var bidIndex = headers.IndexOfIgnoreCase("bid");
                // Date, ask and bid are required, and time is optional. When a required header is
                // missing, the method returns an empty collection rather than throwing.
                if (dateIndex == -1 || askIndex == -1 || bidIndex == -1)
                {
                    return result;
                }
                while (csv.ReadNextRecord())
                {
                    // Any row that fails to parse, or whose timestamp already exists (Add throws),
                    // is dropped and the loop continues.
                    try
                    {
                        // Without a time column the date field alone is parsed; otherwise the date
                        // and time fields are joined with a space. DateTime.Parse and
                        // decimal.Parse follow the current culture.
                        var dt = timeIndex == -1 ? DateTime.Parse(csv[dateIndex]) :
                            DateTime.Parse(csv[dateIndex] + " " + csv[timeIndex]);
                        result.Add(new Tick
                        {
                            Ask = decimal.Parse(csv[askIndex]),
                            Bid = decimal.Parse(csv[bidIndex]),
                            Date = dt
                        });
                    }
                    catch
                    {
                        // invalid lines are skipped
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Always writes XML whatever the name, and LoadFromFile reads it back as XML only when the
        /// extension is exactly ".xml".
        /// </summary>
        public void SaveToFile(string fileName)
        {
            TypeSerializer<TickDataCollection>.ToXmlFile(fileName, this);
        }

        public void AddRange(IEnumerable<Tick> data)
        {
            foreach (var item in data)
            {
                Add(item);
            }
        }

        #region IEnumerable<IDatePoint> Members

        /// <summary>
        /// The IDatePoint view enumerates the same stored values in the same date order.
        /// </summary>
        IEnumerator<IDatePoint> IEnumerable<IDatePoint>.GetEnumerator()
        {
            return _storage.Values.Cast<IDatePoint>().GetEnumerator();
        }

        #endregion

        #region IEnumerable<TickDataPoint> Members

        public IEnumerator<Tick> GetEnumerator()
        {
            return _storage.Values.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region ICollection<TickDataPoint> Members

        #region ICollection<TickDataPoint> Members

        /// <summary>
        /// The event index is looked up after insertion, so it is the sorted position, not the end
        /// of the list. For example, with ticks at 10:00 and 10:02, adding one at 10:01 reports
        /// index 1.
        /// </summary>
        public void Add(Tick item)
        {
            _storage.Add(item.Date, item);
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item,
                _storage.IndexOfKey(item.Date)));
        }

        #endregion

        #region IDataCollection implementation

        /// <summary>
        /// A non-Tick argument fails the cast with InvalidCastException.
        /// </summary>
        void ICollection<IDatePoint>.Add(IDatePoint item)
        {
            Add((Tick)item);
        }

   

        public void Clear()
        {
            _storage.Clear();
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            // A Reset carries no items, so listeners must re-read the whole collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

     
        /// <summary>
        /// Determines whether the <see cref="IDataCollection{TItem}"/> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="IDataCollection{TItem}"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="IDataCollection{TItem}"/>.</param>
        bool ICollection<IDatePoint>.Contains(IDatePoint item)
        {
            // Like the Tick overload, this matches on Date only.
            return Contains((Tick)item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        void ICollection<IDatePoint>.CopyTo(IDatePoint[] array, int arrayIndex)
        {
            // Only the IDatePoint view is unsupported; the Tick overload below copies the values
            // in date order.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes a value from the <see cref="IDataCollection{TItem}"/>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="IDataCollection{TItem}"/>; otherwise, false. This method also returns false if item is not found in the original <see cref="IDataCollection{TItem}"/>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="IDataCollection{TItem}"/>.</param>
        bool ICollection<IDatePoint>.Remove(IDatePoint item)
        {
            return Remove((Tick)item);
        }

        public bool Contains(Tick item)
        {
            // Matches by timestamp alone, so a different Tick with the same Date and other prices
            // still counts as contained.
            return _storage.ContainsKey(item.Date);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(Tick[] array, int arrayIndex)
        {
            _storage.Values.CopyTo(array, arrayIndex);
        }

        public bool Remove(Tick item)
        {
            // The index must be read before removal, because afterwards the key is gone and
            // IndexOfKey returns -1.
            int index = _storage.IndexOfKey(item.Date);
            bool result = _storage.Remove(item.Date);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            return result;
        }

        public int Count
        {
            get { return _storage.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <returns>
        /// The index of item if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(Tick item)
        {
            return _storage.IndexOfKey(item.Date);
        }

        /// <summary>
        /// Insertion at a position is rejected because a tick's place is fixed by its Date; use Add
        /// or the DateTime indexer instead.
        /// </summary>
        public void Insert(int index, Tick item)
        {
            throw new NotSupportedException();
        }
        public void RemoveAt(int index)
        {
            // The item is captured before removal so the Remove event can carry it. An
            // out-of-range index throws from the SortedList.
            var item = _storage.Values[index];
            _storage.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
        }

        /// <summary>
        /// Gets or sets the <see cref="IDataCollection{TItem}"/> at the specified index.
        /// </summary>
        Tick IList<Tick>.this[int index]
        {
            // Read-only in practice: the setter throws, and replacement goes through the DateTime
            // indexer.
            get { return _storage.Values[index]; }
            set { throw new NotSupportedException(); }
        }

        [SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
        public Tick this[DateTime index]
        {
            // Throws KeyNotFoundException for a timestamp that is not stored.
            get { return _storage[index]; }
            set
            {
                Tick old;
                // Whether the key already existed decides the event: Replace carries both the old
                // and the new tick and leaves Count unchanged, while Add also announces Count.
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

        #endregion

        #endregion

        #region ICloneable implementation
        /// <summary>
        /// Re-adds every tick into new storage through the enumerable constructor; event
        /// subscribers are not carried over to the copy.
        /// </summary>
        public object Clone()
        {
            return new TickDataCollection(this);
        }
        #endregion

        #region INotifyCollectionChanged Support
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }
        #endregion
        #region INotifyPropertyChanged Support
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can intercept every Count and "Item[]" notification raised by the
        /// mutators above.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
