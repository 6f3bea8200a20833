using System;
using System.ComponentModel;
using IxneDor.Core;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    /// <summary>
    /// A single quote series
    /// </summary>
    public class DataSeries : ObjectBase
    {
        private string _title;
        private IDataSeriesCollection _data;

        /// <summary>
        /// A unique identifier for the series
        /// </summary>
        public long SeriesId { get; set; }

        /// <summary>
        /// A unique identifier (within the using system))  for the instrument whse data is being loaded
        /// </summary>
        public long InstrumentId { get; set; }

        /// <summary>
        /// A title for this series (optional).
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                Set(ref _title, value, "Title");
            }
        }

        /// <summary>
        /// The period type of this series
        /// </summary>
        public virtual PeriodType Type { get; set; }

        /// <summary>
        /// Creates a new series for a given instrument/period combination
        /// </summary>
        /// <param name="type">The period type</param>
        /// <returns></returns>
        public static DataSeries CreateSeries(PeriodType type)
        {
            // Tick gets its own series type. Every other period type becomes an interval series,
            // whose Type setter rejects Tick.
            if (type == PeriodType.Tick)
            {
                return new TickDataSeries();
            }

            return new IntervalDataSeries { Type = type };
        }

        /// <summary>
        /// Same as CreateSeries(type), and also tags the new series with its instrument.
        /// </summary>
        public static DataSeries CreateSeries(PeriodType type, long instrumentId)
        {
            var series = CreateSeries(type);
            series.InstrumentId = instrumentId;
            return series;
        }

        /// <summary>
        /// The tick or interval data for this data series
        /// </summary>
        [Browsable(false)]
        public virtual IDataSeriesCollection Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Assigning the same collection again raises nothing. A different instance raises
                // "Data" even if its content is equal.
                if (ReferenceEquals(_data, value))
                {
                    return;
                }

                _data = value;
                OnPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Loads data associated with this series from the given provider
        /// </summary>
        /// <param name="provider">The provider to load from</param>
        public virtual void LoadData(ITradeDataProvider provider)
        {
        }

        /// <summary>
        /// Loads data associated with this series from the given file.
        /// </summary>
        /// <param name="fileName">Path to the file to load from</param>
        public void LoadFromFile(string fileName)
        {
            // Chooses the parser from Type: Tick reads a tick collection, any other type an
            // interval collection. Data is assigned only after the loader returns, so a loader
            // exception leaves the old data in place.
            Data = Type == PeriodType.Tick ? (IDataSeriesCollection)TickDataCollection.LoadFromFile(fileName) 
                : IntervalDataCollection.LoadFromFile(fileName);
        }
    }
}
