/*
 * Describes setting an alert as an analytics event. The action is fixed and the label is the
 * origin's name. The creation time, market, direction and expiry are kept as read-only properties
 * for a converter to send.
 */
using SolnoTix.Enums;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Origins;
using System;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class AlertAnalytics : EventAnalytics
    {
        public AlertAnalytics(DateTime createDate, string marketName, OrderDirection direction, AlertExpiry applicability, Origin origin)
            : base("Set Alert", origin.OriginName(), AnalyticsCategory.Alert, AnalyticsScreen.Alert)
        {
            CreateDate = createDate;
            MarketName = marketName;
            Direction = direction;
            Applicability = applicability;
        }

        public DateTime CreateDate { get; }
        public string MarketName { get; }
        public OrderDirection Direction { get; }
        public AlertExpiry Applicability { get; }
    }
}
