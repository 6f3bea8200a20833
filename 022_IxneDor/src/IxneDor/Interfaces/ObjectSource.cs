using System.Collections.Generic;

namespace IxneDor.Interfaces
{
    /// <summary>
    /// Gives the current objects of a list, read again on each call.
    /// </summary>
    public delegate IEnumerable<T> ObjectSource<T>();
}
