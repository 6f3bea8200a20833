// Stand-in for Prism 4: Microsoft.Practices.Prism.IActiveAware.
namespace Microsoft.Practices.Prism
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
