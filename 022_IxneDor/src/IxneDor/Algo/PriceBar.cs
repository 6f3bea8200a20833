using System;
using System.Xml.Serialization;
using IxneDor.Helpers;
using IxneDor.Algo.Interfaces;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Algo;

namespace IxneDor.Algo
{
    /// <summary>
    /// Represents a price bar for charting
    /// </summary>
    [Serializable]
    public class PriceBar : IPriceBar
    {
        /// <summary>
        /// Initialise a new instance of the price bar
        /// </summary>
        public PriceBar()
        {
        }

        /// <summary>
        /// Initialise a new instance of the price bar
        /// </summary>
        /// <param name="bar"></param>
        public PriceBar(PriceBar bar)
        {
            Open = bar.Open;
            High = bar.High;
            Low = bar.Low;
            Close = bar.Close;
            Date = bar.Date;
            HaOpen = bar.HaOpen;
        }

        /// <summary>
        /// A single tick gives a bar whose four prices all equal the tick price for the chosen
        /// price type.
        /// </summary>
        public PriceBar(ITick tick, PriceType priceType)
        {
            var price = tick.GetPrice(priceType);
            Open = price;
            High = price;
            Low = price;
            Close = price;
            Date = tick.Date;
        }

        /// <summary>
        /// The date of the bar
        /// </summary>
        [XmlAttribute]
        public DateTime Date { get; set; }

        /// <summary>
        /// The opening price of the bar
        /// </summary>
        [XmlAttribute]
        public decimal Open { get; set; }

        /// <summary>
        /// The closing price of the bar
        /// </summary>
        [XmlAttribute]
        public decimal Close { get; set; }

        /// <summary>
        /// The high price of the bar
        /// </summary>
        [XmlAttribute]
        public decimal High { get; set; }
        /// <summary>
        /// The low price of the bar
        /// </summary>
        [XmlAttribute]
        public decimal Low { get; set; }

        /// <summary>
        /// The low price of the bar
        /// </summary>
        decimal IDataBar.Min { get { return Low; } }

        /// <summary>
        /// The high price of the bar
        /// </summary>
        decimal IDataBar.Max { get { return High; } }

        /// <summary>
        /// The heikin ashi open of the bar
        /// </summary>
        [XmlIgnore]
        public decimal HaOpen { get; set; }

        /// <summary>
        /// The heikin ashi close of the bar
        /// </summary>
        [XmlIgnore]
        public decimal HaClose { get { return (Open + Close + High + Low) / 4; } }

        /// <summary>
        /// The heikin ashi high of the bar
        /// </summary>
        [XmlIgnore]
        public decimal HaHigh { get { return Math.Max(High, Math.Max(HaOpen, HaClose)); } }

        /// <summary>
        /// The heikin ashi low of the bar
        /// </summary>
        [XmlIgnore]
        public decimal HaLow { get { return Math.Min(Low, Math.Min(HaOpen, HaClose)); } }

        /// <summary>
        /// Recomputes the Heikin-Ashi open of every bar of a newest-first list: the oldest bar
        /// opens at its own open, each later bar at the midpoint of its predecessor's HaOpen and
        /// HaClose.
        /// </summary>
        public static void RecalculateRecurrentValues(System.Collections.Generic.IList<PriceBar> bars)
        {
            if (bars.Count < 1) return;

            bars[bars.Count - 1].HaOpen = bars[bars.Count - 1].Open;
            for (int i = bars.Count - 2; i >= 0; i--)
            {
                var prevBar = bars[i + 1];
                bars[i].HaOpen = (prevBar.HaOpen + prevBar.HaClose) / 2;
            }
        }

        /// <summary>
        /// Shows only date, open and close, so bars that differ only in high or low print alike.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} o:{1} c:{2}", Date, Open, Close);
        }

        #region Implementation of IEquatable<IPriceBar>

        /// <summary>
        /// HaOpen is compared because it is stored; the other Heikin-Ashi values are derived from
        /// compared fields.
        /// </summary>
        public bool Equals(IPriceBar other)
        {
            return Date.Equals(other.Date) && Open == other.Open && Close == other.Close && High == other.High && Low == other.Low && HaOpen == other.HaOpen;
        }

        #endregion

        /// <summary>
        /// Covers the same fields as Equals, so equal bars hash alike; unchecked lets the multiply
        /// by 397 wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = Date.GetHashCode();
                result = (result * 397) ^ Open.GetHashCode();
                result = (result * 397) ^ Close.GetHashCode();
                result = (result * 397) ^ High.GetHashCode();
                result = (result * 397) ^ Low.GetHashCode();
                result = (result * 397) ^ HaOpen.GetHashCode();
                return result;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass never equals a base PriceBar
            // even with identical prices.
            if (obj.GetType() != GetType()) return false;
            return Equals((IPriceBar) obj);
        }

        /// <summary>
        /// Unknown series types return 0, not NaN.
        /// </summary>
        public double GetValue(DataSeriesType type)
        {
            switch (type)
            {
                case DataSeriesType.HaOpen:
                    return (double) HaOpen;
                case DataSeriesType.HaClose:
                    return (double) HaClose;
                case DataSeriesType.HaHigh:
                    return (double) HaHigh;
                case DataSeriesType.HaLow:
                    return (double) HaLow;
                case DataSeriesType.Close:
                    return (double) Close;
                case DataSeriesType.High:
                    return (double) High;
                case DataSeriesType.Low:
                    return (double) Low;
                case DataSeriesType.Open:
                    return (double) Open;
                case DataSeriesType.MedianPrice:
                    // For example high 10 and low 8 give a median of 9.
                    return (double) (High + Low)/2;
                case DataSeriesType.TypicalPrice:
                    // For example high 10, low 8 and close 9 give a typical price of 9.
                    return (double) (High + Low + Close)/3;
                case DataSeriesType.WeightedClose:
                    // Close counts twice: high 10, low 8 and close 9 give (10 + 8 + 18) / 4 = 9.
                    return (double) (High + Low + 2*Close)/4;
                default:
                    return 0;
            }
        }
    }
}
