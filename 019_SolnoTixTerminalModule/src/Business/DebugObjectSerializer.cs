/*
 * Sets up an object serializer for debug logging that registers, at construction, one matcher
 * selecting types whose namespace is one of three listed.
 */
using GALVENO.Services.Logging;
using System;

namespace SolnoTix.TerminalModule.Business
{
    public class DebugObjectSerializer : ObjectSerializer
    {
        public DebugObjectSerializer()
        {
            // Anything that falls into these namespaces should be tracked when logging objects
            AddMatcher(t => IsSerializable(t.Namespace));
        }

        private static bool IsSerializable(String nameSpace)
        {
            // Exact string equality, so nested sub-namespaces don't match, and a type without a
            // namespace (null) yields false.
            return nameSpace == "SolnoTix.TerminalModule.Business.Services.DataObjects" ||
                   nameSpace == "SolnoTix.TerminalModule.Business.Queues.Requests" ||
                   nameSpace == "SolnoTix.Services.DataObjects";
        }
    }
}
