namespace GALVENO.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A call to an outside server failed; the inner exception is what the call raised.
    /// </summary>
    [Serializable]
    public class ServerException : Exception
    {
        public ServerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ServerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
