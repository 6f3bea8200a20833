// Stand-in for Blend's System.Windows.Interactivity: System.Windows.Interactivity.BehaviorCollection.
namespace System.Windows.Interactivity
{
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// The behaviors of one element; a behavior added is attached to the element, one removed is
    /// detached.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly List<Behavior> _attached = new List<Behavior>();

        internal BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Gets the element the behaviors are attached to.
        /// </summary>
        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (var behavior in this)
            {
                AttachOne(behavior);
            }
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset or removal detaches what is no longer in the collection; new items attach.
            foreach (var behavior in _attached.ToArray())
            {
                if (!Contains(behavior))
                {
                    behavior.Detach();
                    _attached.Remove(behavior);
                }
            }

            foreach (var behavior in this)
            {
                AttachOne(behavior);
            }
        }

        private void AttachOne(Behavior behavior)
        {
            if (AssociatedObject != null && !_attached.Contains(behavior))
            {
                behavior.Attach(AssociatedObject);
                _attached.Add(behavior);
            }
        }
    }
}
