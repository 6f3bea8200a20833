using System;

namespace SolnoTix.Charts.Services.CodeRepository
{
    /// <summary>
    /// The Package Type
    /// </summary>
    public enum PackageType
    {
        /// <summary>
        /// Indicator
        /// </summary>
        Indicator = 1,

        /// <summary>
        /// Strategy
        /// </summary>
        Strategy = 2,
    }
}
