using System;

namespace IxneDor
{
    /// <summary>
    /// Shortcuts to the application's service locator for objects that are not built by the
    /// container (deserialized settings, templates).
    /// </summary>
    public static class ServiceLocator
    {
        /// <summary>
        /// Returns the registered instance of the service, or the default when the locator is not set
        /// up yet or cannot give one.
        /// </summary>
        public static T TryGetInstance<T>()
        {
            try
            {
                return Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns the registered instance of the service; throws when the locator cannot give one.
        /// </summary>
        public static T GetInstance<T>()
        {
            return Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<T>();
        }

        /// <summary>
        /// Returns the field, first filling it from the locator when it is null.
        /// </summary>
        public static T Get<T>(ref T field)
            where T : class
        {
            return field ?? (field = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<T>());
        }
    }
}
