namespace SolnoTix.Enums
{
    /// <summary>
    /// Describes unit of distance of attributes for orders (distance from some price,
    /// step between two consequent values of some price etc.)
    /// </summary>
    public enum DistanceUnit
    {
        /// <summary>
        /// Distance unit was not initialized
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Unit is specified as a percentage
        /// </summary>
        Percentage = 26,

        /// <summary>
        /// Unit is specified as a number of points
        /// </summary>
        Points = 27
    }
}
