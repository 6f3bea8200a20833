/*
 * Declares a collection of date points that can be cloned, raises change notifications and can be
 * saved to a file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IDataSeriesCollection : ICollection<IDatePoint>, ICloneable, INotifyCollectionChanged, INotifyPropertyChanged
    {
        void SaveToFile(string fileName);
    }
}
