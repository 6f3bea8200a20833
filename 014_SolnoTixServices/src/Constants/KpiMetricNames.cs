namespace SolnoTix.Services.Constants
{
    /// <summary>
    /// Names under which the measured user actions are reported to the server.
    /// </summary>
    public static class KpiMetricNames
    {
        public const string Login = "Login";
        public const string Search = "Search";
        public const string DealTime = "DealTime";
        public const string DealTicket = "DealTicket";
        public const string Chart = "Chart";
    }
}
