/*
 * Balloon placement options; YAxis is zero, so it is the enum's default value.
 */
namespace SolnoTix.Charts.Templates.Interfaces
{
    public enum BaloonPlacement
    {
        YAxis = 0,

        Chart = 1
    }
}
