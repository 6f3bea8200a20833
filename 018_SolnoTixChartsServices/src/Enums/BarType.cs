/*
 * Enumerates three bar types, PriceBar, Renko and PointFigures, numbered from zero.
 */
namespace SolnoTix.Charts.Services.Enums
{
    public enum BarType
    {
        PriceBar,
        Renko,
        PointFigures
    }
}
