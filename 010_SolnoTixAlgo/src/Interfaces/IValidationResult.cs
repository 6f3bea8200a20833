using System.Collections.Generic;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines API for validation results
    /// </summary>
    public interface IValidationResult
    {
        /// <summary>
        /// Parameters are valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Invalid parameters
        /// </summary>
        IEnumerable<string> Errors { get; }
    }
}
