/*
 * Declares a group of counters for one counter type and category object. It offers lookup of a
 * counter by id, get-or-add by id, and hits that are added per id and read back as a long array.
 */
using System;

namespace SolnoTix.Services.Performance.Counters
{
    public interface IPerformanceCategory
    {
        PerformanceCounterType Type { get; }
        object Category { get; }
        long[] GetHits();
        IPerformanceCounter GetCounter(object id);
        IPerformanceCounter GetOrAddCounter(object id);
        void AddHit(object id, long hit);
    }
} 
