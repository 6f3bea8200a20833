using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IxneDor.Core
{
    /// <summary>
    /// Base of the notifying objects: raises PropertyChanged when a property is set to a new value
    /// and, once tracking is on, records that the object (or a child added to it) changed.
    /// </summary>
    public abstract class ObjectBase : INotifyPropertyChanged, IDirtyTracker
    {
        private readonly List<object> _children = new List<object>();
        private bool _isDirty;

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when <see cref="IsDirty"/> of this object changes while tracking is on.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Gets or sets whether changes mark the object dirty; off until the object is built.
        /// </summary>
        protected bool TrackIsDirty { get; set; }

        /// <inheritdoc />
        public virtual bool IsDirty => this._isDirty;

        /// <inheritdoc />
        public virtual void ResetDirty()
        {
            var wasDirty = this._isDirty;
            this._isDirty = false;
            if (wasDirty)
            {
                this.DirtyChanged?.Invoke(this, EventArgs.Empty);
            }

            foreach (var child in this._children)
            {
                (child as IDirtyTracker)?.ResetDirty();
            }
        }

        /// <summary>
        /// Adds a child whose property and collection changes mark this object dirty, and which
        /// is reset with it. Returns the child.
        /// </summary>
        protected T AddChild<T>(T child)
        {
            if (child == null)
            {
                return child;
            }

            this._children.Add(child);
            if (child is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += this.OnChildChanged;
            }

            if (child is INotifyCollectionChanged collection)
            {
                collection.CollectionChanged += this.OnChildChanged;
            }

            return child;
        }

        /// <summary>
        /// Runs the action on each child added through AddChild that is a T.
        /// </summary>
        protected void ForEachChild<T>(Action<T> action)
        {
            foreach (var child in this._children)
            {
                if (child is T typed)
                {
                    action(typed);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property and marks the object dirty when tracking.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.MarkDirty();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged for each of the properties.
        /// </summary>
        protected void OnPropertyChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                this.OnPropertyChanged(name);
            }
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged for the calling property when the value changed.
        /// Returns whether it changed.
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return this.Set(ref field, value, (Action)null, new[] { propertyName });
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged for each named property when the value changed.
        /// Returns whether it changed.
        /// </summary>
        protected bool Set<T>(ref T field, T value, string propertyName, params string[] otherPropertyNames)
        {
            return this.Set(ref field, value, (Action)null, Concat(propertyName, otherPropertyNames));
        }

        /// <summary>
        /// Sets the field and, when the value changed, raises PropertyChanged for the calling property
        /// and then runs <paramref name="onChanged"/>. Returns whether it changed.
        /// </summary>
        protected bool Set<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            return this.Set(ref field, value, onChanged, new[] { propertyName });
        }

        /// <summary>
        /// Sets the field and, when the value changed, raises PropertyChanged for each named property
        /// and then runs <paramref name="onChanged"/>. Returns whether it changed.
        /// </summary>
        protected bool Set<T>(ref T field, T value, Action onChanged, string propertyName, params string[] otherPropertyNames)
        {
            return this.Set(ref field, value, onChanged, Concat(propertyName, otherPropertyNames));
        }

        private bool Set<T>(ref T field, T value, Action onChanged, string[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            this.OnPropertyChanged(propertyNames);
            onChanged?.Invoke();
            return true;
        }

        private static string[] Concat(string first, string[] others)
        {
            var names = new string[others.Length + 1];
            names[0] = first;
            others.CopyTo(names, 1);
            return names;
        }

        private void OnChildChanged(object sender, EventArgs e)
        {
            this.MarkDirty();
        }

        private void MarkDirty()
        {
            if (this.TrackIsDirty && !this._isDirty)
            {
                this._isDirty = true;
                this.DirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
