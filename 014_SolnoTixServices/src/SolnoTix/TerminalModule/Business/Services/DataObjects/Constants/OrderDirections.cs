/*
 * Lower-case string forms of the buy and sell order directions.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Constants
{
    static class OrderDirections
    {
        public static readonly string Buy = "buy";
        public static readonly string Sell = "sell";
    }
}
