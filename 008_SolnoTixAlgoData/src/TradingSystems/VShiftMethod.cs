/*
 * Selects the unit for a VShift value, either percent or pips.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    public enum VShiftMethod
    {
        Percent = 0,
        Pips = 1
    }
}
