/*
 * Base for view models. Set stores a value and raises PropertyChanged, naming the calling property
 * through CallerMemberName, and it does so only when the value differs.
 */
namespace RenleFen.Shell
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class Notifiable : INotifyPropertyChanged
    {
        protected bool Set<T>(ref T field, T newValue, [CallerMemberName]string propertyName = null)
        {
            return SetProperty(ref field, newValue, propertyName);
        }

        protected bool SetProperty<T>(ref T field, T newValue, string propertyName)
        {
            // A value equal to the current one returns false and raises no event. Classes that do
            // not override Equals are compared by reference.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
