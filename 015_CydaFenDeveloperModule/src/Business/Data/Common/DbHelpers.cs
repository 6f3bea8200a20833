/*
 * Extension helpers for ADO.NET commands and readers, plus two exception types for database
 * errors. Each AddParameter overload creates its parameter through the command itself and appends
 * it to the command's Parameters collection. Two overloads set a value at once; the other two
 * return the parameter so a value can be assigned later. Both exception types are serializable,
 * and NotUniqueException keeps the name that was not unique through serialization.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace CydaFen.DeveloperModule.Business.Data.Common
{
    static class DbHelper
    {
        static public void AddParameter(this DbCommand command, string name, object value)
        {
            var config = command.CreateParameter();
            config.ParameterName = name;
            config.Value = value;
            command.Parameters.Add(config);
        }

        static public void AddParameter(this DbCommand command, string name, DbType type, object value)
        {
            var config = command.CreateParameter();
            config.ParameterName = name;
            config.DbType = type;
            config.Value = value;
            command.Parameters.Add(config);
        }

        /// <summary>
        /// Without a value, the parameter is returned for the caller to fill in before the command
        /// runs.
        /// </summary>
        static public DbParameter AddParameter(this DbCommand command, string name)
        {
            var config = command.CreateParameter();
            config.ParameterName = name;
            command.Parameters.Add(config);
            return config;
        }

        static public DbParameter AddParameter(this DbCommand command, string name, DbType type)
        {
            var config = command.CreateParameter();
            config.ParameterName = name;
            config.DbType = type;
            command.Parameters.Add(config);
            return config;
        }

        /// <summary>
        /// The text becomes CommandText unchanged. The command comes from this connection, but it
        /// is neither opened nor executed here.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        static public DbCommand CreateCommand(this DbConnection connection, string text)
        {
            var command = connection.CreateCommand();
            command.CommandText = text;
            return command;
        }

        /// <summary>
        /// The column holds a 64-bit tick count, so 0 gives DateTime.MinValue, and the result's
        /// Kind is Unspecified. A value outside the DateTime range makes the constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        static public DateTime GetTickDateTime(this DbDataReader reader, int ordinal)
        {
            return new DateTime(reader.GetInt64(ordinal));
        }
    }

    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class NotUniqueException : ConstraintException
    {
        public string Name { get; }

        /// <summary>
        /// The name is used both as the exception message and as the Name property.
        /// </summary>
        public NotUniqueException(string name, Exception innerException)
            : base(name, innerException)
        {
            Name = name;
        }

        protected NotUniqueException(System.Runtime.Serialization.SerializationInfo info,
                                     System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads back the Name entry that GetObjectData writes, so both sides must use the same
            // key.
            Name = info.GetString("Name");
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Name", Name);
        }
    }

    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class UnhandledDbException : DataException
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the exception.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        internal UnhandledDbException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UnhandledDbException(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
