// Stand-in for LightInject.Interception: LightInject.Interception.IProxy.
namespace LightInject.Interception
{
    /// <summary>
    /// The proxy a call came through.
    /// </summary>
    public interface IProxy
    {
        /// <summary>
        /// Gets the object the proxy passes calls to.
        /// </summary>
        object Target { get; }
    }
}
