/*
 * Observable set of chart frames that can be replaced, grown by frame type, removed from,
 * reordered and cleared.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    public interface IFrameCollection : IEnumerable<IFrame>, INotifyCollectionChanged
    {
        void Set(IEnumerable<IFrame> data);

        IFrame Add(FrameType type);

        bool Remove(IFrame frame);

        void Remove(IEnumerable<IFrame> data);

        void Move(IFrame frame, MoveDirection direction);

        /// <summary>
        /// Lets callers check whether a frame can move in a direction before calling Move.
        /// </summary>
        bool CanMove(IFrame frame, MoveDirection direction);

        void Clear();
    }
}
