/*
 * Pairs a value with its integer position in a series; marked serializable.
 */
using System;

namespace SolnoTix.Algo.Interfaces
{
    [Serializable]
    public struct SeriesItem<T>
    {
        public Int32 Index { get; set; }
        public T Data { get; set; }
    }
}
