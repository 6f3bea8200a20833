/*
 * Keeps reference-type items in ascending CompareTo order in an inner list. Each new item is
 * placed by binary search, and range queries are answered with two further binary searches. Add
 * rejects null, while AddRange skips it. Removal, indexing and enumeration work directly on the
 * ordered list, and Contains and IndexOf use the list's equality rather than CompareTo.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    public class SortedCollection<T> : ICollection<T>
        where T : class, IComparable<T>
    {
        /// <summary>
        /// A shared zero-length result that GetDataByRange returns when nothing falls in the range.
        /// </summary>
        private static readonly T[] Empty = new T[0];
        public T this[int index]
        {
            get
            {
                return OrderedList[index];
            }
        }

        public virtual int Count
        {
            get { return OrderedList.Count; }
        }

        public virtual T LastItem
        {
            // Returns null on an empty collection, whereas FirstItem reads index 0 and throws when
            // the collection is empty.
            get { return OrderedList.Count == 0 ? default(T) : OrderedList[OrderedList.Count - 1]; }
        }

        public virtual T FirstItem
        {
            get { return OrderedList[0]; }
        }

        /// <summary>
        /// Ascending by CompareTo. Items that compare equal keep their insertion order, because
        /// each new one goes after those already stored.
        /// </summary>
        protected List<T> OrderedList { get; } = new List<T>();

        public SortedCollection()
        {
        }

        public SortedCollection(IEnumerable<T> items)
        {
            AddRange(items);
        }

        public virtual void Clear()
        {
            OrderedList.Clear();
        }

        public virtual void RemoveAfter(T after)
        {
            // Removes every item that compares greater than after; items equal to it stay.
            OrderedList.RemoveAll(element => element.CompareTo(after) > 0);
        }

        public virtual bool Remove(T item)
        {
            return OrderedList.Remove(item);
        }

        public virtual void RemoveAt(int index)
        {
            OrderedList.RemoveAt(index);
        }

        public virtual T[] ToArray()
        {
            return OrderedList.ToArray();
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            OrderedList.CopyTo(array, arrayIndex);
        }

        public virtual void Add(T item)
        {
            if (Equals(item, null))
            {
                throw new ArgumentNullException("item");
            }
            AddUnsafe(item);
        }

        public virtual void AddRange(IEnumerable<T> items)
        {
            // A null sequence is ignored rather than rejected.
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                if (Equals(item, null)) continue;
                AddUnsafe(item);
            }
        }

        public virtual IEnumerable<T> GetDataByRange(T start, T end)
        {
            // Both bounds are inclusive.
            if (start.CompareTo(end) > 0)
            {
                throw new ArgumentException("start greater then end", "start");
            }
            // Returns early when the list is empty or the range lies wholly above the last item or
            // below the first. This also keeps the searches below from reading an empty list.
            if (OrderedList.Count < 1 || OrderedList[OrderedList.Count - 1].CompareTo(start) < 0 || OrderedList[0].CompareTo(end) > 0)
            {
                return Empty;
            }
            // With items 10, 20, 30, 40, start 25 gives a first index of 2 and end 35 gives a last
            // index of 2, so only 30 is returned. Start 5 and end 15 give 0 and 0, which returns
            // 10.
            int startItemIndex = GetFirstItemIndex(start);
            int endItemIndex = GetLastItemIndex(end);
            // When no item lies between the bounds, for example 22 to 28 among 10, 20, 30, 40, the
            // last index (1) falls before the first (2). Otherwise GetRange returns a copied
            // slice.
            return endItemIndex < startItemIndex ? Empty : OrderedList.GetRange(startItemIndex, endItemIndex - startItemIndex + 1);
        }

        public virtual int IndexOf(T item)
        {
            return OrderedList.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return OrderedList.Contains(item);
        }

        protected virtual int GetFirstItemIndex(T start)
        {
            return GetFirstItemIndex(start, 0, OrderedList.Count - 1);
        }

        protected virtual int GetLastItemIndex(T start)
        {
            return GetLastItemIndex(start, 0, OrderedList.Count - 1);
        }

        protected virtual bool IsItemInRange(int currentIndex, T end)
        {
            // True when currentIndex is inside the list and its item does not exceed end.
            return currentIndex < OrderedList.Count &&
                   end.CompareTo(OrderedList[currentIndex]) >= 0;
        }

        /// <summary>
        /// Lower-bound search: finds the index of the first item not less than data, narrowing the
        /// inclusive range until at most two indexes remain. If data exceeds every item, it returns
        /// the last index, so callers must rule that case out first, as GetDataByRange does.
        /// </summary>
        int GetFirstItemIndex(T data, int startIndex, int endIndex)
        {
            if (endIndex - startIndex <= 1)
            {
                if (data.CompareTo(OrderedList[startIndex]) > 0)
                {
                    return endIndex;
                }
                return startIndex;
            }

            var middleIndex = (startIndex + endIndex) / 2;
            return data.CompareTo(OrderedList[middleIndex]) > 0 ? GetFirstItemIndex(data, middleIndex, endIndex) : GetFirstItemIndex(data, startIndex, middleIndex);
        }

        /// <summary>
        /// Mirror search: finds the index of the last item not greater than data. If data is below
        /// every item, it returns 0; for example, 5 among 10 and 20 gives 0.
        /// </summary>
        int GetLastItemIndex(T data, int startIndex, int endIndex)
        {
            if (endIndex - startIndex <= 1)
            {
                if (data.CompareTo(OrderedList[endIndex]) >= 0)
                {
                    return endIndex;
                }
                return startIndex;
            }

            var middleIndex = (startIndex + endIndex) / 2;
            return data.CompareTo(OrderedList[middleIndex]) >= 0 ? GetLastItemIndex(data, middleIndex, endIndex) : GetLastItemIndex(data, startIndex, middleIndex);
        }

        protected void AddUnsafe(T data)
        {
            // An empty list takes the item directly because InsertItem reads
            // OrderedList[startIndex].
            if (OrderedList.Count == 0)
            {
                OrderedList.Add(data);
            }
            else
            {
                InsertItem(data, 0, OrderedList.Count);
            }
        }

        void InsertItem(T data, int startIndex, int endIndex)
        {
            // Here endIndex is exclusive, since AddUnsafe passes Count. Once at most one candidate
            // remains, the item goes before it if smaller and after it otherwise. For example,
            // inserting 25 into 10, 20, 30 checks 20, then 30, then 20 again, and inserts at index
            // 2.
            if (endIndex - startIndex <= 1)
            {
                if (data.CompareTo(OrderedList[startIndex]) < 0)
                {
                    OrderedList.Insert(startIndex, data);
                }
                else
                {
                    OrderedList.Insert(startIndex + 1, data);
                }
                return;
            }

            var middleIndex = (startIndex + endIndex) / 2;
            if (data.CompareTo(OrderedList[middleIndex]) < 0)
            {
                InsertItem(data, 0, middleIndex);
            }
            else
            {
                InsertItem(data, middleIndex, endIndex);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return OrderedList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return OrderedList.GetEnumerator();
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }
    }
}
