namespace IxneDor
{
    /// <summary>
    /// An object that knows whether it changed since it was last saved.
    /// </summary>
    public interface IDirtyTracker
    {
        /// <summary>
        /// Gets whether the object changed since the last <see cref="ResetDirty"/>.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Marks the object as saved.
        /// </summary>
        void ResetDirty();
    }
}
