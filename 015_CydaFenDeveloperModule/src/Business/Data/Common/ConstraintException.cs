/*
 * Represents a constraint violation as a narrower DataException, so handlers that catch
 * DataException also catch it. It offers only the wrapping constructor and the serialization
 * constructor that the [Serializable] attribute calls for.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

#endregion
namespace CydaFen.DeveloperModule.Business.Data.Common
{
    /// <summary>
    /// representing an exception of constraint violation.
    /// </summary>   
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class ConstraintException : DataException
    {
        public ConstraintException(string message, Exception inner) : base(message, inner)
        {
            
        }

        protected ConstraintException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }
    }
}
