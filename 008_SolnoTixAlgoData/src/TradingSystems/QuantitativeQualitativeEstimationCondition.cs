/*
 * Lists three conditions relating QQE, FastAtrTL and SlowAtrTL.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    public enum QuantitativeQualitativeEstimationCondition
    {
        QQE_above_FastAtrTL,
        QQE_above_SlowAtrTL,
        FastAtrTL_above_SlowAtrTL
    }
}
