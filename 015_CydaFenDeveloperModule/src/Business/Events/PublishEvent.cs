/*
 * Pub/sub event types: PublishEvent carries each compile or publish result from the compiler
 * service, and ErrorActionEvent carries an exception wrapped in ErrorAction.
 */
using System;
using GALVENO.Services.CiPrism;
using IxneDor.Business.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Events
{
    public class PublishEvent : CiPubSubEvent<PublishEventArgs>
    {
    }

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
