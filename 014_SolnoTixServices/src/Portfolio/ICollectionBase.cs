/*
 * Declares a generic collection that can list all items or those matching a predicate, can be
 * cleared, and has a write-only message factory.
 */
using System;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.BuildMessages;

namespace SolnoTix.Services.Portfolio
{
    public interface ICollectionBase<T>
    {
        T[] ListAll();

        T[] ListAll(Func<T, bool> predicate);

        ITradeMessageFactory MessageFactory { set; }

        void Clear();
    }
}
