namespace SolnoTix.Services.Constants
{
    /// <summary>
    /// Units of the reported measurements.
    /// </summary>
    public static class KpiMetricUnits
    {
        public const string Milliseconds = "Milliseconds";
    }
}
