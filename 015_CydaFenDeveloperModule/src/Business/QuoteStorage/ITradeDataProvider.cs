/*
 * Declares storage for instruments, their data series, and each series' interval bars and ticks,
 * plus a whole-database clean; implementers are disposable.
 */
using System;
using System.Collections.Generic;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Services.Indicators.Implementations;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    public interface ITradeDataProvider : IDisposable
    {
        /// <summary>
        /// An instrument is found either by symbol with expiry date or by numeric id.
        /// </summary>
        IMarket GetInstrument(string symbol, DateTime expiryDate);
        IMarket GetInstrument(long instrumentId);
        IList<Instrument> GetInstruments();
        void AddInstrument(Instrument instrument);
        void UpdateInstrument(Instrument instrument);
        void DeleteInstrument(long instrumentId);

        /// <summary>
        /// Series calls take a series id, while instrument calls take an instrument id.
        /// </summary>
        long GetDataSeriesCount();
        DataSeries GetDataSeries(long seriesId);
        IList<DataSeries> GetSeries(long instrumentId);
        void AddSeries(DataSeries entity);
        void DeleteSeries(long seriesId);

        void AddIntervalData(long seriesId, IPriceBar entity);
        void AddIntervalData(long seriesId, IEnumerable<IPriceBar> entities);
        /// <summary>
        /// Only the interval-bar update returns a bool; the tick update returns nothing.
        /// </summary>
        bool UpdateIntervalData(long seriesId, DateTime date, IPriceBar entity);
        IntervalDataCollection GetIntervalData(long seriesId);
        void DeleteIntervalData(long seriesId, DateTime date);
        /// <summary>
        /// This overload takes no date, unlike the single-date delete above it.
        /// </summary>
        void DeleteIntervalData(long seriesId);

        void AddTickData(long seriesId, Tick entity);
        void AddTickData(long seriesId, IEnumerable<Tick> entities);
        void UpdateTickData(long seriesId, DateTime date, Tick entity);
        void DeleteTickData(long seriesId, DateTime date);
        TickDataCollection GetTickData(long seriesId);

        void CleanDatabase();

        /// <summary>
        /// These two take the whole series object instead of an id.
        /// </summary>
        void AddData(DataSeries series);
        void DeleteData(DataSeries series);
    }
}
