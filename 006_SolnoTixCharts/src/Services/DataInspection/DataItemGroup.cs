/*
 * Bundles data items into one list under a fresh object identity; the params array is copied into
 * a list, so calling with no items gives an empty group.
 */
using SolnoTix.Charts.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services.DataInspection
{
    public class DataItemGroup : IDataItemGroup
    {
        public DataItemGroup(params IDataItem[] items)
        {
            Id = new object();
            Items = items.ToList();
        }

        public object Id { get; set; }

        public IList<IDataItem> Items { get; private set; }
    }
}
