/*
 * One open, high, low and close price bar at a point in time. ToBar converts it to the algorithm
 * library's PriceBar by copying every price and mapping BarDate to Date.
 */
using IxneDor.Algo;
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class PriceBarDTO
    {
        /// <summary>
        /// The date and time of the pricebar
        /// </summary>
        [DataMember]
        public DateTime BarDate { get; set; }

        [DataMember]
        public decimal Open { get; set; }

        [DataMember]
        public decimal High { get; set; }
        [DataMember]
        public decimal Low { get; set; }
        [DataMember]
        public decimal Close { get; set; }

        public PriceBarDTO() { }
        /// <summary>
        /// Parameters come in open, close, high, low order, which differs from the property order,
        /// so callers must pass close before high.
        /// </summary>
        public PriceBarDTO(DateTime barDate, decimal open, decimal close, decimal high, decimal low)
        {
            BarDate = barDate;
            Open = open;
            High = high;
            Low = low;
            Close = close;
        }

        public override string ToString()
        {
            return string.Format("{0} o:{1} c:{2}",BarDate, Open,Close);
        }

        public PriceBar ToBar()
        {
            return new PriceBar() { Close = Close, Open = Open, Date = BarDate, High = High, Low = Low };
        }
    }
}
