namespace GALVENO.UI.Core
{
    /// <summary>
    /// Creates keys used to create mutexes for a single instance of the applications.
    /// </summary>
    public static class ApplicationKeyFactory
    {
        private const string MarginLiveAppPrefix = "MarginLive";
        private const string TerminalAppPrefix = "SolnoTix";
        private const string StudioAppPrefix = "CydaFen";
        private const string ChartAppPrefix = "CIChart";

        public static string GetMarginLiveKey(string broker) => GetKey(MarginLiveAppPrefix, broker);
        public static string GetTerminalAppKey(string broker) => GetKey(TerminalAppPrefix, broker);
        public static string GetStudioAppKey(string broker) => GetKey(StudioAppPrefix, broker);
        public static string GetChartAppKey(string broker) => GetKey(ChartAppPrefix, broker);

        /// <summary>
        /// Key is prefix, underscore, broker: broker "X" gives "SolnoTix_X", so each broker gets
        /// its own single-instance mutex. A null broker gives "SolnoTix_".
        /// </summary>
        private static string GetKey(string prefix, string broker) => prefix + "_" + broker;
    }
}
