/*
 * Cache of instrument view models keyed by an int. Factory is a settable delegate that maps a key
 * to a model, and the cache offers lookup with or without adding, iteration over its entries, and
 * clearing.
 */
using System;

namespace SolnoTix.TerminalModule.Business.Instruments
{
    public interface IInstrumentCache
    {
        Func<int, InstrumentViewModel> Factory { get; set; }
        InstrumentViewModel Get(int key);
        InstrumentViewModel GetOrAdd(int key);
        void ForEach(Action<InstrumentViewModel> action);
        void ForEach<T>(Action<T> action);
        void Clear();
    }
}
