namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    /// <summary>
    /// Represents a algorithmic categorizer.
    /// </summary>
    /// <typeparam name="T"> Type of object. </typeparam>
    public interface IAlgorithmCategorizer<T>
    {
        /// <summary>
        /// Gets objects by category.
        /// </summary>
        /// <param name="category"> Object category. </param>
        /// <returns> Collection of objects. </returns>
        T[] GetObjects(ItemCategory category);

        /// <summary>
        /// Sets quick list.
        /// </summary>
        /// <param name="items"> Objects quick list. </param>
        void SetQuickList(T[] items);
    }
}
