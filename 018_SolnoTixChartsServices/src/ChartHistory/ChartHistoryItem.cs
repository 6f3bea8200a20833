/*
 * Holds one chart-history entry: market id and name, interval, span, price type, period type and
 * creation date. ChartWindowHistoryService stores these as XML and orders them by CreationDate.
 */
using System;
using System.Xml.Serialization;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Services.ChartHistory
{
    /// <summary>
    /// Represents a item of the chart histroy.
    /// </summary>
    public class ChartHistoryItem
    {
        public int MarketId { get; set; }

        public string MarketName { get; set; }

        public int Span { get; set; }

        public IntervalType Interval { get; set; }

        public DateTime CreationDate { get; set; }

        public PriceType PriceType { get; set; }

        public PeriodType PeriodType { get; set; }

        public string ToString(ILocalizationRegistry localizationRegistry)
        {
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException(nameof(localizationRegistry));
            }

            // Throws on a null registry. The text is MarketName, a comma, then the name
            // IntervalTypeExtensions builds from Interval and Span.
            return $"{MarketName}, {IntervalTypeExtensions.GetIntervalName(localizationRegistry, Interval, Span)}";
        }
    }
}
