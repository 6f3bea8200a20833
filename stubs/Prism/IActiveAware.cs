// Stand-in for Prism.Core: Prism.IActiveAware.
namespace Prism
{
    using System;

    /// <summary>
    /// An object that can be told whether it is the active one.
    /// </summary>
    public interface IActiveAware
    {
        /// <summary>
        /// Gets or sets whether the object is active.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Raised when <see cref="IsActive"/> changes.
        /// </summary>
        event EventHandler IsActiveChanged;
    }
}
