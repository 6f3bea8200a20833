namespace SolnoTix.Services.Performance.Counters
{
    /// <summary>
    /// Performance category basic implementation.
    /// </summary>
    public class PerformanceCategoryBase
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="type"> counter type. </param>
        /// <param name="category">    category key. </param>
        public PerformanceCategoryBase(PerformanceCounterType type, object category)
        {
            // Type and key are fixed at construction and passed on to child categories.
            Type = type;
            Category = category;
        }

        /// <summary>
        /// Gets the counter type.
        /// </summary>
        public PerformanceCounterType Type { get; private set; }

        /// <summary>
        /// Gets the category key.
        /// </summary>
        public object Category { get; private set; }
    }
}
