using System;
using System.ComponentModel;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    /// <summary>
    /// Represents a data series containing a combination of instrument and interval
    /// </summary>
    public class IntervalDataSeries : DataSeries
    {
        private IntervalDataCollection _data;

        /// <summary>
        /// The period type of this series. 
        /// </summary>
        /// <remarks>Throws <see cref="ArgumentException"/> if you try to set it to <see cref="PeriodType.Tick"/></remarks>
        public override PeriodType Type
        {
            get { return base.Type; }
            set
            {
                // Tick periods belong to TickDataSeries. This check keeps the two series types
                // apart.
                if (value == PeriodType.Tick)
                {
                    throw new ArgumentException("value");
                }

                base.Type = value;
            }
        }

        /// <summary>
        /// Interval price data for this known instrument/time interval combination.
        /// </summary>
        [Browsable(false)]
        public IntervalDataCollection IntervalData
        {
            get { return _data; }
            set
            {
                // Data and IntervalData read the same field, so both names are raised. There is no
                // same-value check, so reassigning still notifies.
                _data = value;
                OnPropertyChanged("IntervalData");
                OnPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Interval or tick data collection
        /// </summary>
        /// <remarks>For this type, <see cref="Data"/> does exactly the same thing as <see cref="IntervalData"/>.
        /// Using this property, you can explore the same data as IDataSeriesCollection.</remarks>
        [Browsable(false)]
        public override IDataSeriesCollection Data
        {
            get { return _data; }
            set
            {
                // Null is accepted and clears the data. Any other collection type throws
                // ArgumentException.
                _data = value as IntervalDataCollection;
                if (_data == null && value != null)
                {
                    throw new ArgumentException("value must be IntervalDataCollection", "value");
                }

                OnPropertyChanged("IntervalData");
                OnPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Loads data from the given provider
        /// </summary>
        public override void LoadData(ITradeDataProvider provider)
        {
            // An id below 1 counts as unset and is rejected before the provider is asked. The
            // result goes through Data, so both property names are raised.
            if (SeriesId < 1)
            {
                throw new InvalidOperationException("SeriesID is empty");
            }

            Data = provider.GetIntervalData(SeriesId);
        }
    }
}
