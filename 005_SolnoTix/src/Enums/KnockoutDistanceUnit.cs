namespace SolnoTix.Enums
{
    /// <summary>
    /// Describes the <see cref="DistanceUnit">DistanceUnit</see>enum values that are allowed to be used for a knock out market.
    /// </summary>
    public enum KnockoutDistanceUnit
    {
        /// <summary>
        /// Distance unit was not initialized
        /// </summary>
        Undefined = 0,

        /// <summary>
        ///  Unit is specified as a number of points
        /// </summary>
        Points = 1
    }
}
