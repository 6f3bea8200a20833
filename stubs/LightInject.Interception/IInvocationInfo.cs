// Stand-in for LightInject.Interception: LightInject.Interception.IInvocationInfo.
namespace LightInject.Interception
{
    using System.Reflection;

    /// <summary>
    /// One intercepted call.
    /// </summary>
    public interface IInvocationInfo
    {
        /// <summary>
        /// Gets the method called, as declared by the service type.
        /// </summary>
        MethodInfo Method { get; }

        /// <summary>
        /// Gets the proxy the call came through.
        /// </summary>
        IProxy Proxy { get; }

        /// <summary>
        /// Gets the call's arguments.
        /// </summary>
        object[] Arguments { get; }

        /// <summary>
        /// Passes the call to the target and returns its result.
        /// </summary>
        object Proceed();
    }
}
