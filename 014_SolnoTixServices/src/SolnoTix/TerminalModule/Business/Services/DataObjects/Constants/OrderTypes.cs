/*
 * String names of order types; the Trader member holds the text "Trade".
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Constants
{
    static class OrderTypes
    {
        public static readonly string Trader = "Trade";
        public static readonly string Limit = "Limit";
        public static readonly string Stop = "Stop";
    }
}
