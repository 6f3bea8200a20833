/*
 * String codes for how long an order stays valid: until cancelled, for the day, or until a date.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Constants
{
    static class OrderApplicabilities
    {
        public static readonly string GoodTillCancelled = "GTC";
        public static readonly string GoodForDay = "GFD";
        public static readonly string GoodTillDate = "GTD";
    }
}
