/*
 * Supplies grouped items and bar text for data inspection, with write-only BarIndex and Value
 * inputs.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Services.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    public interface IInspectionDataProvider
    {
        IEnumerable<IDataItemGroup> GetGroups(IDataInspectionProperties properties);
        int BarIndex { set; }
        decimal Value { set; }
        string GetBarText(IDataBar bar);
    }
}
