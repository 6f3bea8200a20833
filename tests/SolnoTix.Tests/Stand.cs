using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SolnoTix.Tests
{
    /// <summary>
    /// An interface answered by a function of the call; calls it leaves unanswered give the
    /// default of their return type.
    /// </summary>
    internal sealed class Stand<T> : RealProxy
    {
        private readonly Func<IMethodCallMessage, object> _answer;

        private Stand(Func<IMethodCallMessage, object> answer) : base(typeof(T))
        {
            _answer = answer;
        }

        public static T Make(Func<IMethodCallMessage, object> answer)
        {
            return (T)new Stand<T>(answer).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            var result = _answer(call) ?? (returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
