// Stand-in for Prism.Core: Prism.Events.IDelegateReference.
namespace Prism.Events
{
    using System;

    /// <summary>
    /// Holds a delegate, strongly or weakly.
    /// </summary>
    public interface IDelegateReference
    {
        /// <summary>
        /// Gets the delegate, or null once a weakly held target has been collected.
        /// </summary>
        Delegate Target { get; }
    }
}
