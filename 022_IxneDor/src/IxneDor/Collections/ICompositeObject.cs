namespace IxneDor.Collections
{
    using System.Collections.Generic;

    /// <summary>
    /// An object made of child objects (e.g. a view model and its child models), which can be
    /// walked and extended from outside.
    /// </summary>
    public interface ICompositeObject
    {
        /// <summary>
        /// The direct children of type <typeparamref name="T"/>.
        /// </summary>
        IEnumerable<T> GetChild<T>();

        /// <summary>
        /// Adds a child.
        /// </summary>
        void AddChild(object child);

        /// <summary>
        /// Removes a child.
        /// </summary>
        void RemoveChild(object child);
    }
}
