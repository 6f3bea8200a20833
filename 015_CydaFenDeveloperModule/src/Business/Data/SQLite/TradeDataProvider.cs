/*
 * Stores trading data in a SQLite file: instruments, the data series that belong to each
 * instrument, and the tick or interval (open/close/high/low) rows that belong to each series. Rows
 * are linked by InstrumentID and SeriesID, and dates are stored as DateTime.Ticks integers and
 * turned back into DateTime values on read. Connection, Execute, Read, ReadSingle, HandleException
 * and ShrinkDatabase come from SQLiteProviderBase, which receives the schema through CreateScript.
 * Bulk inserts and cascading deletes run inside one transaction each, and most SQLiteExceptions
 * are passed through HandleException before they are rethrown. Deletes remove child rows by hand,
 * data rows first, then series, then instruments.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Helpers;
using CydaFen.DeveloperModule.Business.Data.Common;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using IxneDor.Logging;
using GALVENO.Services.Storage;
using SolnoTix.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Implementations;

#endregion

namespace CydaFen.DeveloperModule.Business.Data.SQLite
{
    /// <summary>
    /// This class provide strong type transaction with the underlying SQlite database
    /// </summary>    
    public sealed class TradeDataProvider : SQLiteProviderBase, ITradeDataProvider
    {
        /// <summary>
        /// Holds every PeriodType value, built once on first access and reused, so CreateSeries can
        /// map a stored Type index back to its enum value.
        /// </summary>
        static readonly Lazy<PeriodType[]> PeriodTypes = new Lazy<PeriodType[]>(EnumHelper.GetValuesArray<PeriodType>);

        /// <summary>
        /// Schema script handed to the base class, read from a resource embedded in this assembly.
        /// </summary>
        protected override string CreateScript
        {
            get
            {
                // The resource name must match the embedded .sql file's namespace and file name
                // exactly, or the script cannot be found.
                return TypeHelper.GetEmbeddedStringContent(GetType(),
                                                           "CydaFen.DeveloperModule.Business.Data.SQLite.TradeDatabase.sql");
            }
        }

        /// <summary>
        /// The database file is TradeData.db inside the folder that the path builder returns for
        /// application data.
        /// </summary>
        public TradeDataProvider(IPathBuilder pathBuilder, ILogger logger)
            : base(Path.Combine(pathBuilder.GetFolderPath(FolderType.ApplicationData), "TradeData.db"),
                   logger, 8L)
        {
        }

        private const string CommandTextInsertInsrument = "INSERT INTO [IntervalData] ( [Open],[Close],[High],[Low],[Date],[SeriesID]) VALUES( @Open,@Close,@High,@Low,@Date,@SeriesID ); ";

        /// <summary>
        /// The column order here is what CreateInstrument reads by ordinal; reordering these
        /// columns means changing those ordinals too.
        /// </summary>
        private const string CommandTextSelectInstrument = "SELECT [Description],[InstrumentID],[MinDistance],[Precision],[Symbol],[MinAmount] FROM [Instrumets] ";

        /// <summary>
        /// Column order fixes the ordinals that CreateSeries reads: 0 InstrumentID, 1 Type, 2
        /// SeriesID, 3 Title.
        /// </summary>
        private const string CommandTextSelectSeries = "SELECT [InstrumentID],[Type],[SeriesID],[Title]  FROM [Series] ";

        #region ITickData Members

        /// <summary>
        /// Date is bound as Int64 ticks, so one second after DateTime.MinValue is stored as
        /// 10000000.
        /// </summary>
        private const string CommandTextInsertTickData = "INSERT INTO [TickData] ( [SeriesID],[Date],[BidPrice],[AskPrice]) VALUES( @SeriesID,@Date,@BidPrice,@AskPrice ); ";
        /// <summary>
        /// Inserts a single tick in its own statement, with no explicit transaction.
        /// </summary>
        public void AddTickData(long seriesId, Tick entity)
        {
            DbCommand command = DbHelper.CreateCommand(Connection, CommandTextInsertTickData);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, entity.Date.Ticks);
            DbHelper.AddParameter(command, "@BidPrice", entity.Bid);
            DbHelper.AddParameter(command, "@AskPrice", entity.Ask);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                // HandleException returns the exception that is thrown in place of the raw
                // SQLiteException.
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Inserts all ticks in one transaction: either every row is written or, on a
        /// SQLiteException, none are. An empty sequence commits a transaction with no rows.
        /// </summary>
        public void AddTickData(long seriesId, IEnumerable<Tick> entities)
        {
            DbCommand command = DbHelper.CreateCommand(Connection, CommandTextInsertTickData);
            // The parameters are created once without values and refilled for each tick, so one
            // command is reused for every row.
            DbParameter seriesIdParameter = DbHelper.AddParameter(command, "@SeriesID");
            DbParameter dateParameter = DbHelper.AddParameter(command, "@Date", DbType.Int64);
            DbParameter bidPriceParameter = DbHelper.AddParameter(command, "@BidPrice");
            DbParameter askPriceParameter = DbHelper.AddParameter(command, "@AskPrice");
            using (DbTransaction transaction = Connection.BeginTransaction())
            {
                // The command has to be enlisted in the transaction, or its inserts would run
                // outside it.
                command.Transaction = transaction;
                try
                {
                    foreach (Tick entity in entities)
                    {
                        dateParameter.Value = entity.Date.Ticks;
                        seriesIdParameter.Value = seriesId;
                        bidPriceParameter.Value = entity.Bid;
                        askPriceParameter.Value = entity.Ask;
                        command.ExecuteNonQuery();
                    }
                    // Commit happens only after the last row succeeds.
                    transaction.Commit();
                }
                catch (SQLiteException ex)
                {
                    // Rolls back every row inserted so far before the translated exception is
                    // raised.
                    transaction.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Finds the tick by its old date (date) and overwrites it with entity, including
        /// entity.Date, so this call can also move a tick to a new time.
        /// </summary>
        public void UpdateTickData(long seriesId, DateTime date, Tick entity)
        {
            const string commandText = 
@"UPDATE [TickData] SET [Date]=@Date,[BidPrice]=@BidPrice,[AskPrice]=@AskPrice 
WHERE [SeriesID]=@SeriesID AND [Date]=@WhereDate; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, entity.Date.Ticks);
            DbHelper.AddParameter(command, "@BidPrice", entity.Bid);
            DbHelper.AddParameter(command, "@AskPrice", entity.Ask);
            DbHelper.AddParameter(command, "@WhereDate", DbType.Int64, date.Ticks);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Deletes only ticks whose stored ticks value equals date.Ticks exactly; a date that
        /// differs by even one tick matches nothing.
        /// </summary>
        public void DeleteTickData(long seriesId, DateTime date)
        {
            const string commandText = "DELETE FROM [TickData] WHERE [SeriesID] = @SeriesID AND [Date]=@Date; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, date.Ticks);

            Execute(command);
        }

        public void DeleteTickData(long seriesId)
        {
            const string commandText = "DELETE FROM [TickData] WHERE [SeriesID] = @SeriesID ; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);

            Execute(command);
        }

        /// <summary>
        /// Returns every tick of the series in the order SQLite yields them, since there is no
        /// ORDER BY; an unknown series gives an empty collection.
        /// </summary>
        public TickDataCollection GetTickData(long seriesId)
        {
            const string commandText = 
@"SELECT [Date],[BidPrice],[AskPrice]
FROM [TickData] WHERE [SeriesID]=@SeriesID;";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);

            TickDataCollection result = new TickDataCollection();
            try
            {
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // new DateTime(ticks) gives a value of Kind Unspecified, and the decimal
                        // casts need the provider to return the price columns as decimal.
                        result.Add(new Tick
                                       {
                                           Date = new DateTime(reader.GetInt64(0)),
                                           Bid = (decimal)reader.GetValue(1),
                                           Ask = (decimal)reader.GetValue(2)
                                       });
                    }
                }
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
            return result;
        }
        #endregion

        #region IIntervalData Members

        /// <summary>
        /// Bulk insert of bars in a single transaction, following the same pattern as the tick
        /// overload: one command, parameters refilled for each bar, all-or-nothing on a
        /// SQLiteException.
        /// </summary>
        public void AddIntervalData(long seriesId, IEnumerable<IPriceBar> entities)
        {
            DbCommand command = DbHelper.CreateCommand(Connection, CommandTextInsertInsrument);
            DbParameter openParameter = DbHelper.AddParameter(command, "@Open");
            DbParameter closeParameter = DbHelper.AddParameter(command, "@Close");
            DbParameter highParameter = DbHelper.AddParameter(command, "@High");
            DbParameter lowParameter = DbHelper.AddParameter(command, "@Low");
            DbParameter dateParameter = DbHelper.AddParameter(command, "@Date", DbType.Int64);
            DbParameter seriesIdParameter = DbHelper.AddParameter(command, "@SeriesID");
            using (DbTransaction transaction = Connection.BeginTransaction())
            {
                command.Transaction = transaction;
                try
                {
                    foreach (IPriceBar entity in entities)
                    {
                        seriesIdParameter.Value = seriesId;
                        dateParameter.Value = entity.Date.Ticks;
                        openParameter.Value = entity.Open;
                        closeParameter.Value = entity.Close;
                        highParameter.Value = entity.High;
                        lowParameter.Value = entity.Low;
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                catch (SQLiteException ex)
                {
                    transaction.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Inserts one bar without an explicit transaction; it shares its insert text with the bulk
        /// overload.
        /// </summary>
        public void AddIntervalData(long seriesId, IPriceBar entity)
        {
            DbCommand command = DbHelper.CreateCommand(Connection, CommandTextInsertInsrument);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, entity.Date.Ticks);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            DbHelper.AddParameter(command, "@Open", entity.Open);
            DbHelper.AddParameter(command, "@Close", entity.Close);
            DbHelper.AddParameter(command, "@High", entity.High);
            DbHelper.AddParameter(command, "@Low", entity.Low);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Finds the bar by its old date and replaces all prices and its date with those of entity.
        /// </summary>
        public bool UpdateIntervalData(long seriesId, DateTime date, IPriceBar entity)
        {
            const string commandText =
@"UPDATE [IntervalData] SET 
[Open]=@Open,[Close]=@Close,[High]=@High,[Low]=@Low,[Date]=@Date 
WHERE [SeriesID]=@SeriesID AND [Date]=@WhereDate; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@Open", entity.Open);
            DbHelper.AddParameter(command, "@Close", entity.Close);
            DbHelper.AddParameter(command, "@High", entity.High);
            DbHelper.AddParameter(command, "@Low", entity.Low);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, entity.Date.Ticks);
            DbHelper.AddParameter(command, "@WhereDate", DbType.Int64, date.Ticks);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            try
            {
                // True only when exactly one row changed: 0 when no bar has that series and date,
                // and more than 1 when several share them.
                return command.ExecuteNonQuery() == 1;
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Loads every bar of the series, with no ORDER BY; a series with no bars gives an empty
        /// collection.
        /// </summary>
        public IntervalDataCollection GetIntervalData(long seriesId)
        {
            const string commandText =
@"SELECT [Open],[Close],[High],[Low],[Date] 
FROM [IntervalData] WHERE [SeriesID]=@SeriesID;";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);

            IntervalDataCollection result = new IntervalDataCollection();
            try
            {
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // HaOpen is filled from column 0, the same Open value, and Date is rebuilt
                        // from its stored ticks.
                        result.Add(new PriceBar
                                       {
                                           Open = (decimal)reader.GetValue(0),
                                           Close = (decimal)reader.GetValue(1),
                                           High = (decimal)reader.GetValue(2),
                                           Low = (decimal)reader.GetValue(3),
                                           Date = new DateTime(reader.GetInt64(4)),
                                           HaOpen = (decimal)reader.GetValue(0)
                                       });
                    }
                }
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
            return result;
        }

        /// <summary>
        /// Removes every bar of the series but leaves the Series row in place.
        /// </summary>
        public void DeleteIntervalData(long seriesId)
        {
            const string commandText = "DELETE FROM [IntervalData] WHERE [SeriesID] = @SeriesID; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            Execute(command);
        }

        /// <summary>
        /// Removes the bar whose stored date equals date.Ticks exactly.
        /// </summary>
        public void DeleteIntervalData(long seriesId, DateTime date)
        {
            const string commandText = "DELETE FROM [IntervalData] WHERE [SeriesID] = @SeriesID AND [Date]=@Date; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", seriesId);
            DbHelper.AddParameter(command, "@Date", DbType.Int64, date.Ticks);

            Execute(command);
        }
        #endregion

        #region ISeries Members

        /// <summary>
        /// Inserts the series and reads back its new row id in the same command, writing it into
        /// entity.SeriesId; Type is stored as the PeriodType index.
        /// </summary>
        public void AddSeries(DataSeries entity)
        {
            const string commandText = 
@"INSERT INTO [Series] ( [Type],[InstrumentID],[Title] ) VALUES( @Type,@InstrumentID,@Title ); 
SELECT last_insert_rowid(); ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@Type", entity.Type.GetIndex());
            DbHelper.AddParameter(command, "@InstrumentID", entity.InstrumentId);
            DbHelper.AddParameter(command, "@Title", entity.Title);

            try
            {
                // last_insert_rowid() comes back as a 64-bit integer, so the direct cast to long
                // matches it.
                entity.SeriesId = (long)command.ExecuteScalar();
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Counts all series of every instrument; COUNT(*) comes back as a long.
        /// </summary>
        public long GetDataSeriesCount()
        {
            return (long) DbHelper.CreateCommand(Connection, "SELECT COUNT(*) FROM [Series]; ").ExecuteScalar();
        }

        /// <summary>
        /// Looks up one series by its id, with ReadSingle building the result through CreateSeries.
        /// </summary>
        public DataSeries GetDataSeries(long seriesId)
        {
            const string commandText = CommandTextSelectSeries + " WHERE [SeriesID]=@SeriesID;";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@SeriesID", DbType.Int64, seriesId);

            return ReadSingle(command, CreateSeries);
        }

        /// <summary>
        /// Returns every series of the instrument; this does not load their tick or bar rows.
        /// </summary>
        public IList<DataSeries> GetSeries(long instrumentId)
        {
            const string commandText = CommandTextSelectSeries + " WHERE [InstrumentID]=@InstrumentID;";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@InstrumentID", DbType.Int64, instrumentId);

            return Read(command, CreateSeries);
        }

        /// <summary>
        /// Rebuilds a DataSeries from a row of CommandTextSelectSeries, letting
        /// DataSeries.CreateSeries choose the concrete series for the period type.
        /// </summary>
        private DataSeries CreateSeries(DbDataReader reader)
        {
            long type = reader.GetInt64(1);
            // First throws InvalidOperationException if no PeriodType has the stored index, for
            // example when the stored Type is not one of the known values.
            DataSeries series = DataSeries.CreateSeries(PeriodTypes.Value.First(x => x.GetIndex() == type));
            series.InstrumentId = reader.GetInt64(0);
            series.SeriesId = reader.GetInt64(2);
            series.Title = reader.GetString(3);

            return series;
        }

        /// <summary>
        /// Removes the series and all its data in one transaction; bars and ticks are deleted
        /// before the Series row that their SeriesID points to.
        /// </summary>
        public void DeleteSeries(long seriesId)
        {
            using (DbTransaction transaction = Connection.BeginTransaction())
            {
                try
                {
                    const string commandText = 
@"
DELETE FROM [IntervalData] WHERE [SeriesID] = @SeriesID;
DELETE FROM [TickData] WHERE [SeriesID] = @SeriesID;
DELETE FROM [Series] WHERE [SeriesID] =@SeriesID;";

                    DbCommand command = DbHelper.CreateCommand(Connection, commandText);
                    DbHelper.AddParameter(command, "@SeriesID", seriesId);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
                catch (SQLiteException ex)
                {
                    transaction.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        #endregion

        #region IInstrument Members

        /// <summary>
        /// Finds an instrument by symbol and expiry date, then attaches its series; ExpiryDate is
        /// used as a filter but is not among the selected columns.
        /// </summary>
        public IMarket GetInstrument(string symbol, DateTime expiryDate)
        {
            const string commandText = CommandTextSelectInstrument + " WHERE [Symbol]=@Symbol AND [ExpiryDate]=@ExpiryDate ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@Symbol", symbol);
            // The expiry date is compared as stored ticks, so it must match to the exact tick.
            DbHelper.AddParameter(command, "@ExpiryDate", DbType.Int64, expiryDate.Ticks);

            Instrument result = ReadSingle(command, CreateInstrument);

            // The series come from a second query, and they arrive without their tick or bar data.
            result.Series.AddRange(GetSeries(result.InstrumentId));

            return result;
        }

        /// <summary>
        /// Same as the symbol overload but looks the instrument up by its id.
        /// </summary>
        public IMarket GetInstrument(long instrumentId)
        {
            const string commandText = CommandTextSelectInstrument + " WHERE [InstrumentID]=@InstrumentID";

            var command = DbHelper.CreateCommand(Connection, commandText);
            DbHelper.AddParameter(command, "@InstrumentID", instrumentId);
            Instrument result = ReadSingle(command, CreateInstrument);
            result.Series.AddRange(GetSeries(result.InstrumentId));

            return result;
        }

        /// <summary>
        /// Loads every instrument and then runs one GetSeries query for each, so N instruments take
        /// N + 1 queries.
        /// </summary>
        public IList<Instrument> GetInstruments()
        {
            const string commandText = CommandTextSelectInstrument + ";";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            var result = Read(command, CreateInstrument);
            foreach (Instrument item in result)
            {
                item.Series.AddRange(GetSeries(item.InstrumentId));
            }
            return result;
        }

        /// <summary>
        /// Maps a row of CommandTextSelectInstrument: Description and MinDistance may be NULL,
        /// while Precision, Symbol and MinAmount must be present, or the typed getters throw.
        /// </summary>
        private Instrument CreateInstrument(DbDataReader reader)
        {
            return new Instrument
            {
                Description = reader.Get<string>(0),
                InstrumentId = reader.GetInt32(1),
                MinDistanceRate = reader.GetNullable<decimal>(2),
                PriceDecimalPlaces = reader.GetByte(3),
                Symbol = reader.GetString(4),
                AmountDefaultValue = reader.GetDecimal(5)
            };
        }

        /// <summary>
        /// Writes every editable column of the instrument, matched by InstrumentId; an id with no
        /// row updates nothing and raises no error.
        /// </summary>
        public void UpdateInstrument(Instrument instrument)
        {
            const string commandText =
@"UPDATE [Instrumets] 
SET
[Symbol]=@Symbol,[Description]=@Description,
[Precision]=@Precision,[MinDistance]=@MinDistance,[MinAmount]=@MinAmount
WHERE [InstrumentID]=@InstrumentID; ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            // InstrumentID is bound here because AddInstrumentParameters leaves it out, as inserts
            // let SQLite assign it.
            DbHelper.AddParameter(command, "@InstrumentID", instrument.InstrumentId);
            AddInstrumentParameters(command, instrument);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Inserts the instrument and stores the row id that SQLite assigns back into
        /// instrument.InstrumentId.
        /// </summary>
        public void AddInstrument(Instrument instrument)
        {
            const string commandText =
@"INSERT INTO [Instrumets] (
[Symbol],[Description],[Precision],[MinDistance],[MinAmount])VALUES( 
@Symbol,@Description,@Precision,@MinDistance,@MinAmount); 
SELECT last_insert_rowid(); ";

            DbCommand command = DbHelper.CreateCommand(Connection, commandText);
            AddInstrumentParameters(command, instrument);
            try
            {
                // Convert.ToInt32 narrows the 64-bit row id, and it throws OverflowException if
                // the id ever exceeds int.MaxValue.
                instrument.InstrumentId = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (SQLiteException ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Binds the columns shared by insert and update, so both write the same set of fields.
        /// </summary>
        private static void AddInstrumentParameters(DbCommand command, Instrument instrument)
        {
            DbHelper.AddParameter(command, "@Symbol", instrument.Symbol);
            DbHelper.AddParameter(command, "@Description", instrument.Description);
            DbHelper.AddParameter(command, "@Precision", instrument.PriceDecimalPlaces);
            DbHelper.AddParameter(command, "@MinDistance", instrument.MinDistanceRate);
            DbHelper.AddParameter(command, "@MinAmount", instrument.AmountDefaultValue);
        }

        /// <summary>
        /// Deletes the instrument and everything under it in one transaction; bars and ticks are
        /// removed first because their subqueries look up SeriesID through Series rows, which must
        /// still exist at that point.
        /// </summary>
        public void DeleteInstrument(long instrumentId)
        {
            using (DbTransaction transaction = Connection.BeginTransaction())
            {
                try
                {
                    const string commandText =
@"
DELETE FROM [IntervalData] 
WHERE [SeriesID] IN (SELECT [SeriesID] FROM [Series] WHERE [InstrumentID] =@InstrumentID);

DELETE FROM [TickData] 
WHERE [SeriesID] IN (SELECT [SeriesID] FROM [Series] WHERE [InstrumentID] =@InstrumentID);

DELETE FROM [Series] WHERE [InstrumentID] =@InstrumentID;

DELETE FROM [Instrumets] WHERE [InstrumentID] =@InstrumentID;";
                    DbCommand command = DbHelper.CreateCommand(Connection, commandText);
                    command.Transaction = transaction;
                    DbHelper.AddParameter(command, "@InstrumentID", instrumentId);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
                catch
                {
                    // Any exception, not only a SQLiteException, rolls back, and it is rethrown
                    // unchanged rather than through HandleException.
                    transaction.Rollback();
                    throw;
                }
                // Runs only after a successful commit, since a failure rethrows before reaching
                // this line.
                ShrinkDatabase();

            }
        }

        /// <summary>
        /// Empties all four tables, children before parents, without an explicit transaction, and
        /// then calls ShrinkDatabase.
        /// </summary>
        public void CleanDatabase()
        {
            const string commandText =
@"
DELETE FROM [IntervalData];
DELETE FROM [TickData];
DELETE FROM [Series];
DELETE FROM [Instrumets];
";
            DbHelper.CreateCommand(Connection, commandText).ExecuteNonQuery();
            ShrinkDatabase();
        }

        #endregion

        /// <summary>
        /// Picks the insert by the series' runtime class: interval series write their bars and tick
        /// series write their ticks; a series of any other class writes nothing.
        /// </summary>
        public void AddData(DataSeries series)
        {
            var intervalSeries = series as IntervalDataSeries;
            if (intervalSeries != null)
            {
                AddIntervalData(intervalSeries.SeriesId, intervalSeries.IntervalData);
            }

            var tickSeries = series as TickDataSeries;
            if (tickSeries != null)
            {
                AddTickData(tickSeries.SeriesId, tickSeries.TickData);
            }
        }

        /// <summary>
        /// Unlike AddData, this chooses by the Type property rather than the runtime class of the
        /// series.
        /// </summary>
        public void DeleteData(DataSeries series)
        {
            // A tick series deletes its ticks; every other type deletes interval bars.
            if (series.Type == PeriodType.Tick)
            {
                DeleteTickData(series.SeriesId);
            }
            else
            {
                DeleteIntervalData(series.SeriesId);
            }
        }
    }
}
