using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Events
{
    /// <summary>
    /// Holds only the package Id, not the package itself.
    /// </summary>
    public class PublishEventArgs
    {
        public PublishEventArgs(CompilationResults results, ICodePackage package)
        {
            Results = results;
            Package = package.Id;
        }

        public CompilationResults Results { get; }

        public Guid Package { get; }
    }

    public class PublishEvent : CiPubSubEvent<PublishEventArgs>
    {
    }

    /// <summary>
    /// Wraps an exception so it can be sent as an ErrorActionEvent.
    /// </summary>
    public class ErrorAction
    {
        public ErrorAction(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class ErrorActionEvent : CiPubSubEvent<ErrorAction>
    {
    }
}
