/*
 * Logging contract that takes either an exception tagged with an action name, or a typed message.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Interfaces
{
    public interface IIndicatorLogger
    {
        void Error(string actionName, Exception ex);

        void Write(MessageType type, string message);
    }
}
