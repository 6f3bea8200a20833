using IxneDor.Interfaces;
using LightInject;

namespace IxneDor
{
    /// <summary>
    /// The dependency container, on LightInject.
    /// </summary>
    public class Container : ServiceContainer, IContainer
    {
        /// <summary>
        /// Creates the container. A list of services (IEnumerable&lt;T&gt;) holds the registrations of
        /// that service type only, not every registered type assignable to it, so an implementation
        /// registered both as itself and as the service is listed once.
        /// </summary>
        public Container()
            : base(new ContainerOptions { EnableVariance = false })
        {
        }
    }
}
