/*
 * Offers typed lookup and iteration over chart objects, the adding and removing of single objects,
 * and a visitor walk over the objects of one frame. SetObjects hands the service an
 * IChartObjectCollection.
 */
using System;

using SolnoTix.Charts.ChartObjects;

namespace SolnoTix.Charts.Interfaces
{
    public interface IChartObjectService
    {
        T[] ListAll<T>() where T : IChartObject;
        void ForEach<T>( Func<T, Boolean> predicate, Action<T> action ) where T : IChartObject;
        void ForEach<T>( Action<T> action ) where T : IChartObject;
        T Find<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        T[] FindAll<T>( Func<T, Boolean> predicate ) where T : IChartObject;
        /// <summary>
        /// Walks the objects of the frame with this id through the given IChartObjectVisitor.
        /// </summary>
        void ForEach( Guid frameId, IChartObjectVisitor visitor );
        void SetObjects( IChartObjectCollection objects );
        void Add( IChartObject symbol );
        void Remove( IChartObject chartObject );
    }
}
