/*
 * Base for balloons tied to a price: a required trigger price and an optional, non-serialized new
 * price.
 */
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public abstract class PriceLevelBalloonObject : BalloonObject
    {
        [XmlIgnore]
        public decimal? NewPrice { get; set; }

        [XmlIgnore]
        public abstract decimal TriggerPrice
        {
            get;
        }
    }

}
