using System;

namespace SolnoTix.Charts.Services.CodeRepository
{
    /// <summary>
    /// The Info type
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// Information Type
        /// </summary>
        Info,

        /// <summary>
        /// Warning Type
        /// </summary>
        Warning,

        /// <summary>
        /// Error Type
        /// </summary>
        Error,
    }
}
