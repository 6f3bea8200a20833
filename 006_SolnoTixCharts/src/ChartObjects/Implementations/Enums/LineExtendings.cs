namespace SolnoTix.Charts.ChartObjects.Implementations.Enums
{
    /// <summary>
    /// Enumers line extendings
    /// </summary>
    public enum LineExtendings
    {
        /// <summary>
        /// No extending
        /// </summary>
        None,

        /// <summary>
        /// Extended to left
        /// </summary>
        Left,

        /// <summary>
        /// Extended to right
        /// </summary>
        Right,

        /// <summary>
        /// Extended to left and to right
        /// </summary>
        LeftRight
    }
}
