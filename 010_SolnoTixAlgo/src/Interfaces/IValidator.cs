/*
 * Declares checking of a string-keyed parameter dictionary, giving an IValidationResult with a
 * validity flag and error strings.
 */
using System.Collections.Generic;

namespace SolnoTix.Algo.Interfaces
{
    public interface IValidator
    {
        IValidationResult Validate(IDictionary<string, object> parameters);
    }
}
