// Stand-in for CommonServiceLocator: Microsoft.Practices.ServiceLocation.ActivationException.
namespace Microsoft.Practices.ServiceLocation
{
    using System;

    /// <summary>
    /// Thrown when the container behind a locator cannot give the instance asked for.
    /// </summary>
    [Serializable]
    public class ActivationException : Exception
    {
        /// <summary>
        /// Creates the exception with a message and the container's exception.
        /// </summary>
        public ActivationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
