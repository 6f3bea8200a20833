namespace IxneDor.Comparer
{
    /// <summary>
    /// Which properties a comparison reads.
    /// </summary>
    public enum CompareMode
    {
        /// <summary>
        /// The properties of the objects' own type when both are of one type, else of the given type.
        /// </summary>
        Auto,

        /// <summary>
        /// Only the properties of the given type.
        /// </summary>
        Invariant
    }
}
