// Stand-in for LightInject.Interception: hands each Castle DynamicProxy call to an IInterceptor.
namespace LightInject.Interception
{
    using Castle.DynamicProxy;

    /// <summary>
    /// A Castle interceptor that runs an <see cref="IInterceptor"/>.
    /// </summary>
    internal sealed class CastleInterceptorAdapter : Castle.DynamicProxy.IInterceptor
    {
        private readonly IInterceptor _interceptor;

        public CastleInterceptorAdapter(IInterceptor interceptor)
        {
            _interceptor = interceptor;
        }

        public void Intercept(IInvocation invocation)
        {
            invocation.ReturnValue = _interceptor.Invoke(new CastleInvocationInfo(invocation));
        }
    }
}
