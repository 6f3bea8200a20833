using System;

namespace IxneDor.Extensions
{
    /// <summary>
    /// Extensions of exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns whether the exception, or any exception it wraps (inner or aggregated), is of the type.
        /// </summary>
        public static bool Is<T>(this Exception exception)
            where T : Exception
        {
            if (exception == null)
            {
                return false;
            }

            if (exception is T)
            {
                return true;
            }

            if (exception is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions)
                {
                    if (inner.Is<T>())
                    {
                        return true;
                    }
                }

                return false;
            }

            return exception.InnerException.Is<T>();
        }
    }
}
