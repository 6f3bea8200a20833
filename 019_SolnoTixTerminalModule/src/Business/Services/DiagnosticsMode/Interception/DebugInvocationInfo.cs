/*
 * Holds a snapshot of one intercepted call for logging. The constructor copies the arguments, the
 * called method and the runtime type of the proxy's target, and the interceptor fills in Result or
 * Exception afterwards.
 */
using System;
using System.Reflection;
using LightInject.Interception;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Interception
{
    public class DebugInvocationInfo
    {
        public DebugInvocationInfo(IInvocationInfo info)
        {
            Arguments = info.Arguments;
            MethodInfo = info.Method;
            TargetType = info.Proxy.Target.GetType();
        }

        public MethodInfo MethodInfo { get; private set; }
        public Type TargetType { get; private set; }
        public object[] Arguments { get; private set; }
        public object Result { get; set; }
        public Exception Exception { get; set; }

        public override string ToString()
        {
            // For method Baz declared on type Foo.IBar in assembly Foo, this gives "Invoke method
            // Foo, Foo.IBar.Baz()".
            return $"Invoke method {(MethodInfo.DeclaringType != null ? GetTypeFullName(MethodInfo.DeclaringType) : string.Empty)}.{MethodInfo.Name}()";
        }

        private static string GetTypeFullName(Type type)
        {
            return $"{type.Assembly.GetName().Name}, {type.FullName}";
        }
    }
}
