/*
 * Declares two symbol queries, one returning an int and one a decimal.
 */
namespace SolnoTix.Algo.Interfaces
{
    public interface ITradingInfoUtility
    {
        int SymbolDigits();
        decimal SymbolPoint();
    }
}
