using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Collections;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Chart object collection.
    /// </summary>
    public class ChartObjectCollection : IChartObjectCollection
    {
        /// <summary>
        /// The objects collection
        /// </summary>
        private readonly List<IChartObject> _objects = new List<IChartObject>();

        /// <summary>
        /// Gets or sets the template service.
        /// </summary>
        /// <value>
        /// The template service.
        /// </value>
        public ITemplateService TemplateService { private get; set; }

        /// <summary>
        /// Occurs when collection has been changed.
        /// </summary>
        public event EventHandler CollectionChanged;

        /// <summary>
        /// Occurs when object has been added to collection.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> ObjectAdded;

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="ArgumentNullException">item</exception>
        public void Add(IChartObject item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            AddObj(item);

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="ArgumentNullException">item</exception>
        public void Remove(IChartObject item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            RemoveObj(item);

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes the range.
        /// </summary>
        /// <param name="objectsToRemove">The objects to remove.</param>
        public void RemoveRange(IEnumerable<IChartObject> objectsToRemove)
        {
            // An empty set returns before the event, so listeners see no change.
            if (objectsToRemove.IsEmpty())
            {
                return;
            }

            Guid[] objectsToRemoveIds = objectsToRemove.Select(e => e.Id).ToArray();
            // Direct children of the removed objects are removed too; grandchildren are not
            // searched.
            IChartObject[] objectsArr = objectsToRemove.Concat(_objects.Where(e => e.ParentId.HasValue && objectsToRemoveIds.Contains(e.ParentId.Value))).ToArray();

            _objects.RemoveRange(objectsArr);

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes the specified predicate.
        /// </summary>
        public void Remove<T>(Func<T, bool> predicate) where T : IChartObject
        {
            // ToArray takes a snapshot so RemoveObj can change the list while iterating.
            _objects.OfType<T>().Where(predicate).ToArray().ForEach(p => RemoveObj(p));

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes the specified predicate.
        /// </summary>
        public void Remove(Func<IChartObject, bool> predicate)
        {
            _objects.Where(predicate).ToArray().ForEach(RemoveObj);

            OnCollectionChanged();
        }

        /// <summary>
        /// Evaluates if there is any object returned from the collection by the specified predicate.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns></returns>
        public bool Any<T>(Func<T, bool> predicate) where T : IChartObject
        {
            return _objects.OfType<T>().Any(predicate);
        }

        /// <summary>
        /// Fills with specified objects.
        /// </summary>
        public void Fill(IEnumerable<IChartObject> objects)
        {
            // Clears without calling Clear on each object and raises the event only once, after
            // adding.
            _objects.Clear();
            AddRange(objects);
        }

        /// <summary>
        /// Adds the specified objects.
        /// </summary>
        public void AddRange(IEnumerable<IChartObject> objects)
        {
            objects.ForEach(AddObj);

            // Run after all adds so a child can find a parent that came later in the same batch;
            // an unknown parent id sets Parent to null.
            UpdateReferences();

            OnCollectionChanged();
        }

        /// <summary>
        /// Updates the references.
        /// </summary>
        private void UpdateReferences()
        {
            _objects
                .Where(p => p.ParentId.HasValue)
                .ForEach(p => p.Parent = _objects.FirstOrDefault(o => o.Id == p.ParentId));
        }

        /// <summary>
        /// Adds the object and raises proper event.
        /// </summary>
        /// <param name="obj">The object to add.</param>
        private void AddObj(IChartObject obj)
        {
            // Null items from a range are skipped without an error.
            if (obj == null)
            {
                return;
            }

            // Every object in the collection shares the collection's template service.
            obj.TemplateService = TemplateService;
            _objects.Add(obj);

            ObjectAdded?.Invoke(this, new ObjectCollectionEventArgs(obj));
        }

        /// <summary>
        /// Removes the object and its children.
        /// </summary>
        /// <param name="item">The item that id will be checked for removal.</param>
        private void RemoveObj(IChartObject item)
        {
            _objects.Remove(item);

            // Children are removed without raising ObjectAdded's counterpart; only direct children
            // are taken.
            _objects
                .Where(p => p.ParentId == item.Id)
                .ToArray()
                .ForEach(e => _objects.Remove(e));
        }

        /// <summary>
        /// Clears every object and then the collection.
        /// </summary>
        public void Clear()
        {
            // Each object is cleared before the list is emptied, unlike Fill.
            _objects.ForEach(e => e.Clear());
            _objects.Clear();

            OnCollectionChanged();
        }

        public T Find<T>(Func<T, bool> predicate) where T : IChartObject
        {
            return _objects.OfType<T>().FirstOrDefault(predicate);
        }

        public void ForEach<T>(Action<T> action) where T : IChartObject
        {
            _objects.OfType<T>().ForEach(action);
        }

        public void ForEach<T>(Func<T, bool> predicate, Action<T> action) where T : IChartObject
        {
            Array.ForEach(_objects.OfType<T>().Where(predicate).ToArray(), action);
        }

        public void ForEach<T>(Func<T, bool> predicate, Action<T> action, Func<IEnumerable<T>, IEnumerable<T>> sorter) where T : IChartObject
        {
            // The sorter sees the filtered, lazy sequence; it is enumerated once by ForEach.
            sorter(_objects.OfType<T>().Where(predicate)).ForEach(action);
        }

        public T[] FindAll<T>(Func<T, bool> predicate) where T : IChartObject
        {
            return _objects.OfType<T>().Where(predicate).ToArray();
        }

        public T[] ListAll<T>() where T : IChartObject
        {
            return _objects.OfType<T>().ToArray();
        }
        
        public int Count<T>(Func<T, bool> func) where T : IChartObject
        {
            return _objects.OfType<T>().Count(func);
        }

        /// <summary>
        /// Called when collection changed.
        /// </summary>
        private void OnCollectionChanged()
        {
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<IChartObject> GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
