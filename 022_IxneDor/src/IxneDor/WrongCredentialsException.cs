using System;

namespace IxneDor
{
    /// <summary>
    /// The server refused the user name or password.
    /// </summary>
    public class WrongCredentialsException : Exception
    {
        /// <summary>
        /// Initializes the exception with its message and the exception that reported the refusal.
        /// </summary>
        public WrongCredentialsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
