// Stand-in for Blend's System.Windows.Interactivity: System.Windows.Interactivity.Behavior.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Adds behaviour to the element it is attached to; a subclass hooks the element in
    /// <see cref="OnAttached"/> and unhooks it in <see cref="OnDetaching"/>.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        private readonly Type _associatedType;

        /// <summary>
        /// Creates a behavior for elements of the given type.
        /// </summary>
        internal Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        /// <summary>
        /// Gets the element the behavior is attached to, or null.
        /// </summary>
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behavior to an element of its associated type.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
            {
                return;
            }

            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another element.");
            }

            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException("The behavior cannot be attached to a " + dependencyObject.GetType().Name + ".");
            }

            WritePreamble();
            AssociatedObject = dependencyObject;
            WritePostscript();
            OnAttached();
        }

        /// <summary>
        /// Detaches the behavior from its element.
        /// </summary>
        public void Detach()
        {
            OnDetaching();
            WritePreamble();
            AssociatedObject = null;
            WritePostscript();
        }

        /// <summary>
        /// Called after the behavior is attached.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called before the behavior is detached.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
