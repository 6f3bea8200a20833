using System.ComponentModel;

namespace IxneDor.Interfaces
{
    /// <summary>
    /// An object that adapts a model for a view and notifies the view of its changes.
    /// </summary>
    public interface IModelAdapter : INotifyPropertyChanged
    {
    }
}
