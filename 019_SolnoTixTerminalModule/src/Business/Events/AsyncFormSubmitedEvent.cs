using System;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.Business.Events
{
    /// <summary>
    /// It is thrown, when async form is submited
    /// </summary>
    public class AsyncFormSubmitedEvent : CompositePresentationEvent<EventArgs>
    {
    }
}
