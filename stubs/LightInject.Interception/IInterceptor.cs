// Stand-in for LightInject.Interception: LightInject.Interception.IInterceptor.
namespace LightInject.Interception
{
    /// <summary>
    /// Runs around each call made through a proxy.
    /// </summary>
    public interface IInterceptor
    {
        /// <summary>
        /// Handles the call; <see cref="IInvocationInfo.Proceed"/> passes it to the target.
        /// </summary>
        object Invoke(IInvocationInfo invocationInfo);
    }
}
