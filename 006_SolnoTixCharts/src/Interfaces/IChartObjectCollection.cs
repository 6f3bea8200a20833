/*
 * Stores a chart's drawn objects and lets callers add, remove, search, count and iterate them,
 * with most operations narrowed to one IChartObject subtype T. It raises CollectionChanged and
 * ObjectAdded for listeners. Its TemplateService is set-only, so the owner injects it and it
 * cannot be read back through this interface.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Charts.ChartObjects;

namespace SolnoTix.Charts.Interfaces
{
    public interface IChartObjectCollection : IEnumerable<IChartObject>
    {
        ITemplateService TemplateService { set; }
        event EventHandler CollectionChanged;
        event EventHandler<ObjectCollectionEventArgs> ObjectAdded;
        void Add( IChartObject item );
        void Remove( IChartObject item );
        void RemoveRange( IEnumerable<IChartObject>  objectsToRemove );
        /// <summary>
        /// The predicate takes a T, so it can only test objects that are a T. The overload below
        /// takes IChartObject and can test any object.
        /// </summary>
        void Remove<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        void Remove( Func<IChartObject, Boolean> predicate );
        T Find<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        void ForEach<T>( Action<T> action ) where T : IChartObject;
        void ForEach<T>( Func<T, Boolean> predicate, Action<T> action ) where T : IChartObject;
        /// <summary>
        /// The sorter receives the matched sequence and returns the sequence the action is run
        /// over, which lets callers set the visiting order.
        /// </summary>
        void ForEach<T>( Func<T, Boolean> predicate, Action<T> action, Func<IEnumerable<T>, IEnumerable<T>> sorter ) where T : IChartObject;
        T[] FindAll<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        T[] ListAll<T>() where T : IChartObject;
        Int32 Count<T>( Func<T, Boolean> func ) where T : IChartObject;
        Boolean Any<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        void Fill( IEnumerable<IChartObject> objects );
        void AddRange( IEnumerable<IChartObject> objects );
        void Clear();
    }
}
