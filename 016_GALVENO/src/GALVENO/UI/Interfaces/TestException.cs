using System;

namespace GALVENO.UI.Interfaces
{
    /// <summary>
    /// Exception thrown on purpose to try out the unhandled-exception window; it is not logged.
    /// </summary>
    [Serializable]
    public class TestException : Exception
    {
        /// <summary>
        /// Initializes a new instance with the message.
        /// </summary>
        public TestException(string message)
            : base(message)
        {
        }
    }
}
