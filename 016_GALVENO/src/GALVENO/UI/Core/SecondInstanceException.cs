/*
 * Exception type with the standard message, inner-exception and serialization constructors, marked
 * serializable so that it can be serialized.
 */
using System;
using System.Runtime.Serialization;

namespace GALVENO.UI.Core
{
    [Serializable]
    public class SecondInstanceException : Exception
    {
        public SecondInstanceException()
        { }

        public SecondInstanceException(string message) : base(message)
        { }

        public SecondInstanceException(string message, Exception exception) : base(message, exception)
        { }

        /// <summary>
        /// This constructor is required for deserializing a serializable exception.
        /// </summary>
        protected SecondInstanceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
