using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix
{
    public interface ITradingCalculationsService
    {
        /// <summary>
        /// Calculates the amount of points needed to be added to the origin price to meet the given one
        /// </summary>
        /// <param name="market">The market</param>
        /// <param name="tradePrice">The base price (maybe tradePrice, currentPrice, etc.)</param>
        /// <param name="orderPrice">The order Price (maybe stopPrice, limitPrice, etc.)</param>
        /// <param name="isBuy">Position is buy</param>
        /// <param name="isStop">Position is stopper</param>
        /// <returns>The amount of points</returns>
        decimal CalculatePointsFromPrice(IMarket market, decimal tradePrice, decimal orderPrice, bool isBuy, bool isStop);

        /// <summary>
        /// Calculates the price necessary to meet the given extra points on the true quote
        /// </summary>
        /// <param name="points">The amount of points</param>
        /// <param name="market">The market</param>
        /// <param name="currentPrice">The price of the position on the true quote: normally the quote ask/bid.</param>
        /// <param name="isBuy">Position is buy</param>
        /// <param name="isStop">Position is stopper</param>
        /// <returns>The price needed</returns>
        decimal? CalculatePriceFromPoints(decimal points, IMarket market, decimal currentPrice, bool isBuy, bool isStop);

        /// <summary>
        /// Calculates the estimated PnL departing from the prevailing quote price.
        /// </summary>
        /// <param name="market">The market</param>
        /// <param name="isBuy">Position is buy</param>
        /// <param name="tradePrice">The price of the position</param>
        /// <param name="quantity">The quantity of the position</param>
        /// <param name="isStop">Position is of type stop</param>
        /// <param name="orderPrice">The price of the order</param>
        /// <returns>The estimation</returns>
        decimal? CalculateEstimatedPnl(IMarket market, bool isBuy, decimal tradePrice, decimal quantity, bool isStop, decimal orderPrice);

        /// <summary>
        /// Calculates the amount of points to be moved for the give PnL
        /// </summary>
        /// <param name="profitLoss">The target PnL</param>
        /// <param name="market">The market</param>
        /// <param name="quantity">The quantity</param>
        /// <param name="isBuy">Position is buy</param>
        /// <param name="isStop">Position is stopper</param>
        /// <returns>The points number</returns>
        decimal? CalculatePointsFromPnl(decimal profitLoss, IMarket market, decimal quantity, bool isBuy, bool isStop);

        /// <summary>
        /// positions must not be empty.
        /// </summary>
        AmalgamatedPosition AmalgamatePositions(IPositionDetails[] positions, IMarket market);
        
        decimal? GetMinDistance(IMarket instrument, bool isGuaranteed, decimal? parentPrice);

        bool IsPriceValidAttached(bool isBuyParentOrder, bool isLimit, bool isEntryOrder, IMarket instrument, ITick quote, decimal parentPrice, decimal price, bool isGuaranteed);

        decimal GetMaxRangeOnAttached(decimal parentPrice, IMarket instrument, ITick quote, bool isGuaranteed, bool isEntryOrder, bool isStop, bool isBuy);

        decimal GetMinRangeOnAttached(decimal parentPrice, IMarket instrument, ITick quote, bool isGuaranteed, bool isEntryOrder, bool isStop, bool isBuy);

        /// <summary>
        /// Calculate Blended Average takes in two buy quantities with their associated prices and two
        /// sell quantities and their associated prices and returns the combined blended average
        /// e.g.
        /// Buy quantity   =  3    Avg Buy Price     = 65
        /// Sell quantity  =  7    Avg Sell Price    = 50
        /// Result         =  38.75 
        /// </summary>
        decimal? CalculateBreakevenPrice(decimal buyQuantity, decimal avgBuyPrice, decimal sellQuantity, decimal avgSellPrice);

        decimal ComputePnl(IMarket instrument, decimal price1, decimal price2, decimal quantity);

        decimal ComputePipPointPnl(IMarket instrument, decimal price1, decimal price2);
    }
}
