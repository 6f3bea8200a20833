// Stand-in for LightInject.Interception: the invocation handed to an IInterceptor, over a Castle
// DynamicProxy invocation.
namespace LightInject.Interception
{
    using System.Reflection;

    using Castle.DynamicProxy;

    /// <summary>
    /// An <see cref="IInvocationInfo"/> over a Castle invocation.
    /// </summary>
    internal sealed class CastleInvocationInfo : IInvocationInfo, IProxy
    {
        private readonly IInvocation _invocation;

        public CastleInvocationInfo(IInvocation invocation)
        {
            _invocation = invocation;
        }

        public MethodInfo Method => _invocation.Method;

        public IProxy Proxy => this;

        public object[] Arguments => _invocation.Arguments;

        public object Target => _invocation.InvocationTarget;

        public object Proceed()
        {
            _invocation.Proceed();
            return _invocation.ReturnValue;
        }
    }
}
