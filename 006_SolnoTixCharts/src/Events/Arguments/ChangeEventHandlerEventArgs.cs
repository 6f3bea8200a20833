/*
 * Event payload pairing an EventHandlerType with an optional argument object; both are set only
 * through the constructors, and the single-argument constructor leaves Argument null.
 */
using System;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Events.Arguments
{
    public class ChangeEventHandlerEventArgs : EventArgs
    {
        public EventHandlerType Type { get; private set; }
        public object Argument { get; private set; }

        public ChangeEventHandlerEventArgs(EventHandlerType type) 
            : this(type, null)
        {
            
        }

        public ChangeEventHandlerEventArgs(EventHandlerType type, object argument)
        {
            Type = type;
            Argument = argument;
        }
    }
}
