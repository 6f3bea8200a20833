using System.Collections.Generic;
using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming
{
    /// <summary>
    ///     Defines the common methods to return values from the adapter.
    /// </summary>
    public interface IMapper<out T>
    {
        /// <summary>
        /// Turns one streaming update into T. The fields are read by the names given in Schema.
        /// </summary>
        T Map(IUpdateInfo info);

        /// <summary>
        /// Field names to subscribe to. The order and names must match what Map reads.
        /// </summary>
        IEnumerable<string> Schema { get; }
    }
}
