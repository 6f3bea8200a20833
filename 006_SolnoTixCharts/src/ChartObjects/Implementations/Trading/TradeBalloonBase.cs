/*
 * Common base for the position and order balloons that adds an integer OrderId.
 */
using SolnoTix.Interfaces;
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public abstract class TradeBalloonBase : PriceLevelBalloonObject
    {
        public int OrderId { get; set; }
    }
}
