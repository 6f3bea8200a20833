// Stand-in for Blend's System.Windows.Interactivity: System.Windows.Interactivity.Behavior<T>.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A behavior for elements of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        /// <summary>
        /// Creates the behavior.
        /// </summary>
        protected Behavior()
            : base(typeof(T))
        {
        }

        /// <summary>
        /// Gets the element the behavior is attached to, or null.
        /// </summary>
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
