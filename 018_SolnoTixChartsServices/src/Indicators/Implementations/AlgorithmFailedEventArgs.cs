/*
 * Carries the exception from a failed algorithm step plus its subject: the runner passes a short
 * type name when creation fails and the adapter when calculation fails.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;

    public class AlgorithmFailedEventArgs<T> : EventArgs
    {
        public AlgorithmFailedEventArgs(Exception exception, T argument)
        {
            Exception = exception;
            Argument = argument;
        }

        public Exception Exception { get; }

        public T Argument { get; set; }
    }
}
