namespace GALVENO.Services.Localization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using IxneDor.Interfaces.Localization;
    using Microsoft.Practices.ServiceLocation;
    using Prism.Events;

    /// <summary>
    /// A bindable object with texts in the current language. It listens (weakly) to
    /// LocalizationChangedEvent and then calls OnLocalizationChangedEvent.
    /// </summary>
    public abstract class LocalizableObject : INotifyPropertyChanged
    {
        protected LocalizableObject(ILocalizationRegistry localizationRegistry)
        {
            this.LocalizationRegistry = localizationRegistry;
            ServiceLocator.Current.GetInstance<IEventAggregator>()
                .GetEvent<LocalizationChangedEvent>()
                .Subscribe(this.OnLocalizationChangedEvent);
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        protected ILocalizationRegistry LocalizationRegistry { get; }

        /// <summary>
        /// The text of the key in the current language.
        /// </summary>
        protected string GetString(string key)
        {
            return LocalizationRegistryHelper.GetString(this.LocalizationRegistry, key);
        }

        /// <summary>
        /// The text of the key in the current language; with nullIfMissing a missing key gives
        /// null.
        /// </summary>
        protected string GetString(string key, bool nullIfMissing)
        {
            return this.LocalizationRegistry.CurrentProvider.GetString(key, nullIfMissing);
        }

        /// <summary>
        /// The text of the key in the current language, filled with the arguments.
        /// </summary>
        protected string GetString(string key, params object[] args)
        {
            return this.LocalizationRegistry.GetString(key, args);
        }

        /// <summary>
        /// The text of the enum value in the current language.
        /// </summary>
        protected string GetString(Enum id)
        {
            return this.LocalizationRegistry.CurrentProvider.GetString(id);
        }

        /// <summary>
        /// By default every property is announced as changed, so bound texts are read again.
        /// </summary>
        protected virtual void OnLocalizationChangedEvent(EventArgs obj)
        {
            this.OnPropertyChanged(string.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged when the value differs; true if it did.
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// As Set, and calls onChanged after a change.
        /// </summary>
        protected bool Set<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (!this.Set(ref field, value, propertyName))
            {
                return false;
            }

            onChanged?.Invoke();
            return true;
        }
    }
}
