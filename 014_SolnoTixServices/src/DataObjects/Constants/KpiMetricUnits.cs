/*
 * Unit label for KPI values; milliseconds is the only one defined.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
    public static class KpiMetricUnits
    {
        public static readonly string Milliseconds = "Milliseconds";
    }
}
