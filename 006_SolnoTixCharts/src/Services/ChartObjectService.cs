/*
 * Wraps a chart-object collection supplied later through SetObjects. It forwards adds, removals
 * and queries to that collection and asks the draw requestor for a redraw whenever the collection
 * reports a change. SetObjects must run before any other member that touches the collection,
 * because the field stays null until then. AddWithoutUpdate suppresses the redraw around a single
 * add by flipping a flag that the change handler reads. The frame-scoped ForEach visits objects in
 * a fixed layering order and drops any object whose visit throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class ChartObjectService : IChartObjectService
    {
        /// <summary>
        /// Scratch list reused by the frame-scoped ForEach: it is filled while visiting and emptied
        /// before that method returns.
        /// </summary>
        private readonly List<IChartObject> _brokenObjects = new List<IChartObject>();
        private IChartObjectCollection _objects;
        private readonly IDrawRequestor _drawRequestor;
        private readonly ILogger _logger;
        /// <summary>
        /// Read by OnCollectionChanged; it is false only while AddWithoutUpdate's Add call runs.
        /// </summary>
        private bool _drawingEnabled = true;

        public ChartObjectService(IDrawRequestor drawRequestor, ILogger logger)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException(nameof(drawRequestor));
            }
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }
            _drawRequestor = drawRequestor;
            _logger = logger;
        }

        public void AddWithoutUpdate(IChartObject chartObject)
        {
            if (chartObject == null)
            {
                throw new ArgumentNullException(nameof(chartObject));
            }
            // Change notifications raised during this Add see the flag as false and request no
            // redraw.
            _drawingEnabled = false;
            _objects.Add(chartObject);
            _drawingEnabled = true;
        }

        public T[] ListAll<T>() where T : IChartObject
        {
            return _objects.ListAll<T>();
        }

        public void ForEach<T>(Func<T, bool> predicate, Action<T> action) where T : IChartObject
        {
            _objects.ForEach(predicate, action);
        }

        public void ForEach<T>(Action<T> action) where T : IChartObject
        {
            _objects.ForEach(action);
        }

        public T Find<T>(Func<T, bool> predicate) where T : IChartObject
        {
            return _objects.Find(predicate);
        }

        public T[] FindAll<T>(Func<T, bool> predicate) where T : IChartObject
        {
            return _objects.FindAll(predicate);
        }

        /// <summary>
        /// Orders objects so that OrderBy places algorithm objects first, then ordinary objects,
        /// then comments, then balloons, and selected objects last; a result of 1 puts x after y.
        /// Example: if x is selected and y is a balloon, the result is 1, so x is visited after the
        /// balloon. Two objects of the same rank return 0 and keep their collection order, since
        /// OrderBy is stable.
        /// </summary>
        private class ZIndexCompare : IComparer<IChartObject>
        {
            public int Compare(IChartObject x, IChartObject y)
            {
                if (x == y)
                {
                    return 0;
                }
                if (x.IsSelected)
                {
                    return 1;
                }
                if (y.IsSelected)
                {
                    return -1;
                }
                if (x is BalloonObject)
                {
                    return 1;
                }
                if (y is BalloonObject)
                {
                    return -1;
                }
                if (x is Comment)
                {
                    return 1;
                }
                if (y is Comment)
                {
                    return -1;
                }
                if (x is AlgorithmObjectBase)
                {
                    return -1;
                }
                if (y is AlgorithmObjectBase)
                {
                    return 1;
                }
                return 0;
            }
        }

        public void ForEach(Guid frameId, IChartObjectVisitor visitor)
        {
            // Only objects whose FrameId equals frameId are visited, in ZIndexCompare order.
            foreach (var chartObject in
                _objects.Where(e => e.FrameId == frameId).OrderBy(e => e, new ZIndexCompare()))
            {
                try
                {
                    chartObject.Accept(visitor);
                }
                catch (Exception exc)
                {
                    // Failing objects are collected here and removed after the loop, once every
                    // object of the frame has been visited.
                    _brokenObjects.Add(chartObject);
                    _logger.Warning("Removing object {0} from chart {1}: {2} visitor caused an exception {3}",
                        chartObject?.GetType().ToString() ?? "null", frameId, visitor.GetType(), exc.ToString());
                }
            }
            if (!_brokenObjects.IsEmpty())
            {
                _brokenObjects.ForEach(e => _objects.Remove(e));
                _brokenObjects.Clear();
            }
        }

        public void SetObjects(IChartObjectCollection objects)
        {
            if (objects == null)
            {
                throw new ArgumentNullException(nameof(objects));
            }
            if (_objects != null)
            {
                _objects.CollectionChanged -= OnCollectionChanged;
            }
            _objects = objects;
            // Unhooking the previous collection first stops it from triggering redraws, and
            // passing the same collection again leaves a single subscription.
            _objects.CollectionChanged += OnCollectionChanged;
        }

        public void Add(IChartObject symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException(nameof(symbol));
            }
            _objects.Add(symbol);
        }

        public void Remove(IChartObject chartObject)
        {
            _objects.Remove(chartObject);
        }

        private void OnCollectionChanged(object sender, EventArgs e)
        {
            if (_drawingEnabled)
            {
                _drawRequestor.Redraw();
            }
        }
    }
}
