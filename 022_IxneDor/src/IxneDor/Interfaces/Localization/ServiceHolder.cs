using GALVENO.Services;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Holds one service instance given at construction and exposes it through
    /// <see cref="Service"/>.
    /// </summary>
    public class ServiceHolder<T> : IServiceHolder<T>
    {
        /// <summary>
        /// Initializes the holder with the service it exposes.
        /// </summary>
        public ServiceHolder(T service)
        {
            this.Service = service;
        }

        /// <summary>
        /// Gets the held service.
        /// </summary>
        public T Service { get; }
    }
}
