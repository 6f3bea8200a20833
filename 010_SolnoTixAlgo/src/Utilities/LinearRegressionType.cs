namespace SolnoTix.Algo.Utilities
{
    /// <summary>
    /// The type of linear regression value to calculate.
    /// </summary>
    public enum LinearRegressionType
    {
        /// <summary>
        /// The values are explicit, so reordering members keeps each number the same. Default has
        /// no summary of its own, unlike the other members.
        /// </summary>
        Default = 0,
        //
        // Summary:
        //     Calculate the linear regression slope value.
        Slope = 2,
        //
        // Summary:
        //     Calculate the linear regression forecast value.
        Forecast = 4,
        //
        // Summary:
        //     Calculate the linear regression intercept value.
        Intercept = 8,
        //
        // Summary:
        //     Calculate the linear regression coefficient of determination (R-Squared) value.
        RSquared = 16,
    }
}
