namespace IxneDor.Collections
{
    /// <summary>
    /// One shared empty array per item type.
    /// </summary>
    public static class ArrayUtility<T>
    {
        /// <summary>
        /// The empty array of the item type.
        /// </summary>
        public static readonly T[] Empty = new T[0];
    }
}
