using System;
using System.ComponentModel;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.QuoteStorage
{
    /// <summary>
    /// Represents a tick series, wrapping a <see cref="TickDataCollection"/>
    /// </summary>
    public class TickDataSeries : DataSeries
    {
        private TickDataCollection _data;

        /// <summary>
        /// The period type of this series. 
        /// </summary>
        /// <remarks>Throws <see cref="ArgumentException"/> if you try to set it to anything but <see cref="PeriodType.Tick"/></remarks>
        public override PeriodType Type
        {
            // Always reports Tick. The setter only validates and stores nothing.
            get { return PeriodType.Tick; }
            set
            {
                if (value != PeriodType.Tick)
                {
                    throw new ArgumentException("value");
                }
            }
        }

        /// <summary>
        /// The tick data collection for this instrument
        /// </summary>
        [Browsable(false)]
        public TickDataCollection TickData
        {
            get { return _data; }
            set
            {
                // Data and TickData read the same field, so both names are raised.
                _data = value; 
                OnPropertyChanged("Data");
                OnPropertyChanged("TickData");
            }
        }

        /// <summary>
        /// Tick data collection
        /// </summary>
        /// <remarks>For this type, <see cref="Data"/> does exactly the same thing as <see cref="TickData"/>.
        /// Using this property, you can explore the same data as IDataSeriesCollection.</remarks>
        [Browsable(false)]
        public override IDataSeriesCollection Data
        {
            get { return _data; }
            set
            {
                // Null is accepted and clears the data. Any other collection type throws
                // ArgumentException.
                _data = value as TickDataCollection;
                if (value != null && _data == null)
                {
                    throw new ArgumentException("value must be TickDataCollection", "value");
                }

                OnPropertyChanged("Data");
                OnPropertyChanged("TickData");
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TickDataSeries()
        {
            // Stores Tick in the base property as well, since the overriding setter keeps no
            // value.
            base.Type = PeriodType.Tick;
        }

        /// <summary>
        /// Loads data from the provider
        /// </summary>
        public override void LoadData(ITradeDataProvider provider)
        {
            // An id below 1 counts as unset and is rejected before the provider is asked.
            if (SeriesId < 1)
            {
                throw new InvalidOperationException("SeriesID is empty");
            }

            _data = provider.GetTickData(SeriesId);
        }
    }
}
