// Stand-in for CommonServiceLocator: Microsoft.Practices.ServiceLocation.ServiceLocator.
namespace Microsoft.Practices.ServiceLocation
{
    using System;

    /// <summary>
    /// The process-wide access point to the application's locator.
    /// </summary>
    public static class ServiceLocator
    {
        private static ServiceLocatorProvider _currentProvider;

        /// <summary>
        /// Gets the locator from the provider that was set; throws if none was set.
        /// </summary>
        public static IServiceLocator Current
        {
            get
            {
                if (_currentProvider == null)
                {
                    throw new InvalidOperationException("ServiceLocationProvider must be set.");
                }

                return _currentProvider();
            }
        }

        /// <summary>
        /// Sets the provider that <see cref="Current"/> calls.
        /// </summary>
        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            _currentProvider = newProvider;
        }
    }
}
