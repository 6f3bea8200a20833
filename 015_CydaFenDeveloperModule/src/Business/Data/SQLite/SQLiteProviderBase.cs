/*
 * Keeps a service's data in one SQLite file and, during construction, checks that the version
 * stored in the file equals the version the subclass passes in. If they differ, it deletes the
 * file and rebuilds it, either by unpacking a gzip-packed database from the assembly resources or
 * by running the subclass's schema script. Every command goes through one lazily opened
 * connection. Execute, ReadSingle and Read turn SQLite errors into DataException types through
 * HandleException, and Dispose closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using IxneDor.Helpers;
using IxneDor.IO;
using IxneDor.Logging;
using GALVENO.Services.Core;
using CydaFen.DeveloperModule.Business.Data.Common;
using CydaFen.DeveloperModule.Properties;

namespace CydaFen.DeveloperModule.Business.Data.SQLite
{
    public abstract class SQLiteProviderBase : ServiceBase
    {
        /// <summary>
        /// Returned when the file is missing or its version can't be read. It is also the default
        /// constructor version, so a subclass that passes no version is satisfied by a missing
        /// file.
        /// </summary>
        private const int NonVersion = -1;

        private readonly string _databaseFile;
        private DbConnection _connection;

        protected abstract string CreateScript { get; }

        protected DbConnection Connection
        {
            get
            {
                // The connection opens on first use and again after Dispose, because Dispose
                // clears this field.
                if (_connection == null)
                {
                    _connection = new SQLiteConnection($@"data source={_databaseFile}");
                    _connection.Open();
                }

                return _connection;
            }
        }

        protected long Version { get; }

        protected SQLiteProviderBase(string databaseFile, ILogger logger, long version = NonVersion) : base(logger)
        {
            Version = version;
            _databaseFile = databaseFile;

            var dbVersion = GetDbVersion();
            if (Version == dbVersion)
            {
                Logger.Trace("Valid version of DB {0}", databaseFile);
                return;
            }

            // The open connection holds the file, so it is closed before the file is deleted.
            Dispose();

            if (File.Exists(_databaseFile))
                File.Delete(_databaseFile);

            CreateDataBase();

            // Example: the subclass expects 3 and the file holds 2. The file is deleted and
            // rebuilt, and if the rebuilt file still reports 2, the constructor throws.
            dbVersion = GetDbVersion();

            if (Version != dbVersion)
            {
                Dispose();
                throw new NotSupportedException($"{GetType().Name} has version {Version} but Database {_databaseFile} has version {dbVersion}.");
            }
        }

        /// <summary>
        /// A new file is unpacked from the packed database when the assembly carries one; otherwise
        /// (or when the file already exists) the schema script builds it.
        /// </summary>
        private void CreateDataBase()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_databaseFile));
            if (!File.Exists(_databaseFile) && Resources.TradeData_db != null)
            {
                Logger.Trace("Exctract db from resource");

                using (var stream = new MemoryStream(Resources.TradeData_db))
                    GZip.Decompress(stream, _databaseFile);
            }
            else
            {
                Logger.Trace("Create db from script");
                // Opening the connection creates an empty file when none exists, so the script
                // runs against that fresh file.
                DbHelper.CreateCommand(Connection, CreateScript).ExecuteNonQuery();
            }
        }

        private long GetDbVersion()
        {
            // Returning early avoids opening a connection, which would create an empty file as a
            // side effect.
            if (!File.Exists(_databaseFile)) return NonVersion;

            try
            {
                using (var command = DbHelper.CreateCommand(Connection, "SELECT [ver] FROM [Version]"))
                {
                    var result = command.ExecuteScalar();
                    // An empty Version table makes ExecuteScalar return null, and a non-integer
                    // value fails the cast. The general catch below maps both to NonVersion.
                    return (long)result;
                }
            }
            catch (SQLiteException ex) when (ex.ErrorCode == (int)SQLiteErrorCode.Busy || ex.ErrorCode == (int)SQLiteErrorCode.Locked)
            {
                // A busy or locked file is rethrown rather than read as a wrong version, so the
                // constructor won't delete a file another connection is using.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Warning("Error get version " + _databaseFile + Environment.NewLine + ex);
                return NonVersion;
            }
        }

        protected void ShrinkDatabase()
        {
            DbHelper
                .CreateCommand(Connection, "VACUUM;")
                .ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so callers can write throw
        /// HandleException(...) with the SQLite error kept as the inner exception.
        /// </summary>
        protected static DataException HandleException(SQLiteException exception)
        {
            if (exception.ErrorCode == (int)SQLiteErrorCode.Constraint)
            {
                // Only the second line of the message (the one naming the column) is kept for the not-unique case; other
                // constraint failures keep the full message.
                return exception.Message.EndsWith(" not unique")
                    ? new NotUniqueException(exception.Message.GetLine(1), exception)
                    : new ConstraintException(exception.Message, exception);
            }

            return new UnhandledDbException("Unhadled exception.", exception);
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _connection?.Dispose();
                _connection = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Returns the number of affected rows reported by the command.
        /// </summary>
        protected static int Execute(DbCommand command)
        {
            try
            {
                return command.ExecuteNonQuery();
            }
            catch (SQLiteException exception)
            {
                throw HandleException(exception);
            }
        }

        /// <summary>
        /// Returns the factory result for the first row only, or null when the query yields no
        /// rows. Any rows after the first are never read.
        /// </summary>
        protected static T ReadSingle<T>(DbCommand command, Func<DbDataReader, T> factory)
            where T : class
        {
            try
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        return factory(reader);
                    }
                }
                return null;
            }
            catch (SQLiteException exception)
            {
                throw HandleException(exception);
            }
        }

        /// <summary>
        /// Calls the factory once per row, in reader order, and returns an empty list when there
        /// are no rows.
        /// </summary>
        protected static List<T> Read<T>(DbCommand command, Func<DbDataReader, T> factory)
        {
            try
            {
                var result = new List<T>();

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(factory(reader));
                    }
                }

                return result;
            }
            catch (SQLiteException exception)
            {
                throw HandleException(exception);
            }
        }
    }
}
