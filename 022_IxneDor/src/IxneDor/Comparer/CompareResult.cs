namespace IxneDor.Comparer
{
    /// <summary>
    /// The outcome of a comparison.
    /// </summary>
    public class CompareResult
    {
        /// <summary>
        /// Initializes the outcome; <paramref name="difference"/> names the first property found
        /// different, null when the objects are equal.
        /// </summary>
        public CompareResult(string difference)
        {
            this.Difference = difference;
        }

        /// <summary>
        /// Gets whether the objects are equal.
        /// </summary>
        public bool IsEquals => this.Difference == null;

        /// <summary>
        /// Gets the path of the first property found different; null when equal.
        /// </summary>
        public string Difference { get; }
    }
}
