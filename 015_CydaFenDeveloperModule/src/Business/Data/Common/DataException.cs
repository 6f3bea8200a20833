/*
 * Base exception type that ConstraintException derives from, with the usual message and
 * inner-exception constructors; the protected serialization constructor lets this [Serializable]
 * type and its subclasses be rebuilt from SerializationInfo.
 */
#region Using Directives

using System;

#endregion
namespace CydaFen.DeveloperModule.Business.Data.Common
{
    /// <summary>
    /// representing an exception of data source violation..
    /// </summary>
    [Serializable]
    public class DataException : Exception
    {
        public DataException()
        { }

        public DataException(string message) : base(message)
        { 
        }

        public DataException(string message, Exception inner) : base(message, inner)
        { 
        }

        protected DataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    }
}
