/*
 * Exercises the SQLite trade data store in a temporary folder: instruments, their series and the
 * tick or bar data of each series are added, read back and deleted. Every test gets a new store,
 * which the constructor opens through a path builder that returns that one folder for every folder
 * type. Dispose closes the store before removing the folder. The last test locks the database file
 * from a second connection to show that opening then fails while the stored instrument survives.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CydaFen.DeveloperModule.Business.Data.SQLite;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Services.Enums;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The studio's trade data store (TradeDataProvider on SQLite), built from its schema script in a
    /// temporary data folder.
    /// </summary>
    public sealed class TradeDataStoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own folder and database.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "studio-tradedata-" + Guid.NewGuid().ToString("N"));
        private readonly TradeDataProvider _store;

        public TradeDataStoreTests()
        {
            // The lock test opens TradeData.db in this folder directly, which is where this store
            // keeps its data.
            _store = new TradeDataProvider(new FolderPathBuilder(_folder), new NullLogger());
        }

        public void Dispose()
        {
            // The store is disposed first so its connection lets go of the file before the folder
            // is deleted.
            _store.Dispose();
            Directory.Delete(_folder, true);
        }

        private Instrument AddInstrument(string symbol)
        {
            // Every instrument gets the description "<symbol> cash", 5 price decimals and a min
            // distance rate of 0.5. The tests read InstrumentId after the add.
            var instrument = new Instrument(symbol) { Description = symbol + " cash", PriceDecimalPlaces = 5, MinDistanceRate = 0.5m };
            _store.AddInstrument(instrument);
            return instrument;
        }

        [Fact]
        public void BarsOfAnInstrumentAndPeriodAreWrittenAndReadBack()
        {
            var instrument = AddInstrument("EUR/USD");
            // The cast and the IsType check on read both expect a minute series to be an
            // IntervalDataSeries.
            var series = (IntervalDataSeries)DataSeries.CreateSeries(PeriodType.Min, instrument.InstrumentId);
            series.Title = "EUR/USD 1 min";
            _store.AddSeries(series);
            var start = new DateTime(2024, 3, 1, 9, 0, 0);
            // Three bars a minute apart, for i = 0, 1, 2: Open 1.1+i, High 1.3+i, Low 1.05+i,
            // Close 1.2+i. The last bar is therefore 3.1, 3.3, 3.05, 3.2.
            _store.AddIntervalData(series.SeriesId, Enumerable.Range(0, 3).Select(i => (IPriceBar)new PriceBar
            {
                Date = start.AddMinutes(i), Open = 1.1m + i, High = 1.3m + i, Low = 1.05m + i, Close = 1.2m + i
            }));

            // The instrument read back carries its series, whose bars are loaded separately by
            // LoadData.
            var stored = (Instrument)_store.GetInstrument(instrument.InstrumentId);
            Assert.Equal("EUR/USD", stored.Symbol);
            Assert.Equal(5, stored.PriceDecimalPlaces);
            var read = Assert.IsType<IntervalDataSeries>(stored.Series.Single());
            Assert.Equal(PeriodType.Min, read.Type);
            Assert.Equal("EUR/USD 1 min", read.Title);

            read.LoadData(_store);
            // Sorted by date, so the asserts do not depend on the order the store returns.
            var bars = Enumerable.OrderBy<PriceBar, DateTime>(read.IntervalData, b => b.Date).ToArray();
            Assert.Equal(new[] { start, start.AddMinutes(1), start.AddMinutes(2) }, bars.Select(b => b.Date));
            Assert.Equal(new[] { 1.1m, 2.1m, 3.1m }, bars.Select(b => b.Open));
            Assert.Equal(new[] { 3.2m, 3.3m, 3.05m, 3.1m }, new[] { bars[2].Close, bars[2].High, bars[2].Low, bars[2].HaOpen });
            // Exactly the one series added in this test is counted.
            Assert.Equal(1, _store.GetDataSeriesCount());
        }

        [Fact]
        public void DeletingDataOfATickSeriesRemovesItsTicksOnly()
        {
            var instrument = AddInstrument("GBP/USD");
            // A tick series and a second-bar series on the same instrument, each given one row.
            var ticks = DataSeries.CreateSeries(PeriodType.Tick, instrument.InstrumentId);
            ticks.Title = "ticks";
            var seconds = DataSeries.CreateSeries(PeriodType.Second, instrument.InstrumentId);
            seconds.Title = "seconds";
            _store.AddSeries(ticks);
            _store.AddSeries(seconds);
            var date = new DateTime(2024, 3, 1, 9, 0, 0);
            _store.AddTickData(ticks.SeriesId, new Tick(1.2702m, 1.2700m, date));
            _store.AddIntervalData(seconds.SeriesId, new PriceBar { Date = date, Open = 1, High = 2, Low = 0.5m, Close = 1.5m });

            // Only the tick series' data must go; the other series' single bar stays.
            _store.DeleteData(ticks);

            Assert.Empty(_store.GetTickData(ticks.SeriesId));
            Assert.Single(_store.GetIntervalData(seconds.SeriesId));
        }

        [Fact]
        public void DeletingAnInstrumentRemovesItsSeriesAndData()
        {
            var kept = AddInstrument("USD/JPY");
            var removed = AddInstrument("AUD/USD");
            var series = DataSeries.CreateSeries(PeriodType.Hour, removed.InstrumentId);
            series.Title = "hourly";
            _store.AddSeries(series);
            _store.AddIntervalData(series.SeriesId, new PriceBar { Date = new DateTime(2024, 3, 1), Open = 1, High = 1, Low = 1, Close = 1 });

            // Deleting an instrument must also remove its series and their bars, and leave the
            // other instrument.
            _store.DeleteInstrument(removed.InstrumentId);

            Assert.Equal(new[] { "USD/JPY" }, _store.GetInstruments().Select(i => i.Symbol));
            Assert.Empty(_store.GetSeries(removed.InstrumentId));
            Assert.Empty(_store.GetIntervalData(series.SeriesId));
            Assert.Equal(0, _store.GetDataSeriesCount());
            // The ids differ, so the empty results above cannot come from a shared id.
            Assert.NotEqual(kept.InstrumentId, removed.InstrumentId);
        }

        [Fact]
        public void ASecondInstrumentOfTheSameSymbolIsRefusedAsAConstraintFailure()
        {
            AddInstrument("EUR/GBP");

            // The duplicate symbol is refused as the store's ConstraintException or a subtype,
            // hence ThrowsAny. The refused insert leaves one instrument.
            Assert.ThrowsAny<CydaFen.DeveloperModule.Business.Data.Common.ConstraintException>(() => AddInstrument("EUR/GBP"));
            Assert.Single(_store.GetInstruments());
        }

        [Fact]
        public void OpeningTheStoreWhileAnotherConnectionHoldsItLockedFailsAndKeepsTheStoredData()
        {
            AddInstrument("EUR/USD");

            // A second, plain connection to the store's file. BEGIN EXCLUSIVE holds the lock until
            // this connection is disposed at the end of the using block.
            using (var other = new SQLiteConnection("data source=" + Path.Combine(_folder, "TradeData.db")))
            {
                other.Open();
                using (var command = other.CreateCommand())
                {
                    command.CommandText = "BEGIN EXCLUSIVE;";
                    command.ExecuteNonQuery();
                }

                // A locked file is not taken for a file without a version, so it is not rebuilt.
                Assert.Throws<SQLiteException>(() => new TradeDataProvider(new FolderPathBuilder(_folder), new NullLogger()));
            }

            // Once the lock is gone, a new store opens the same file and still sees the
            // instrument, so the failed open did not rebuild it.
            using (var reopened = new TradeDataProvider(new FolderPathBuilder(_folder), new NullLogger()))
            {
                Assert.Equal(new[] { "EUR/USD" }, reopened.GetInstruments().Select(i => i.Symbol));
            }
        }

        private sealed class FolderPathBuilder : IPathBuilder
        {
            private readonly string _folder;

            public FolderPathBuilder(string folder)
            {
                _folder = folder;
            }

            /// <summary>
            /// The same folder for every folder type.
            /// </summary>
            public string GetFolderPath(FolderType folderType)
            {
                return _folder;
            }
        }
    }
}
