namespace GALVENO.Services
{
    using System;

    using IxneDor.Extensions;

    /// <summary>
    /// Tells failures of outside servers from faults of the application.
    /// </summary>
    public static class ServerExceptionExtensions
    {
        /// <summary>
        /// Returns whether the exception is, or wraps, a <see cref="ServerException"/>.
        /// </summary>
        public static bool IsServerException(this Exception exception)
        {
            return exception.Is<ServerException>();
        }
    }
}
