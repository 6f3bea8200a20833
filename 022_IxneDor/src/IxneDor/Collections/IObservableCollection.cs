namespace IxneDor.Collections
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// A list that tells its listeners (WPF bindings, view models) about every change of its items.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    public interface IObservableCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }
}
