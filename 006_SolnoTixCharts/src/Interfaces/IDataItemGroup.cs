/*
 * Groups data items under a read-only id and exposes them as a list.
 */
using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    public interface IDataItemGroup
    {
        object Id { get; }
        IList<IDataItem> Items { get; }
    }
}
