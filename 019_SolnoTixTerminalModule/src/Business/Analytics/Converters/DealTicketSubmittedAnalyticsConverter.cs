/*
 * Flattens a submitted deal-ticket event into the name/value pairs sent as analytics. Market
 * details, direction, amount, stop and limit flags, expiry and failure reason become custom
 * dimensions ("cd" keys), and P&L and success counters become custom metrics ("cm" keys). Market
 * orders and all other form types report their counters under different metric indices. The base
 * event converter's fields are appended last.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using IxneDor.Helpers;
using SolnoTix.Services.DataObjects;
using GoogleAnalytics.Services.Converters;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.Business.Analytics.Converters
{
    public class DealTicketSubmittedAnalyticsConverter : EventAnalyticsConverter<DealTicketSubmittedAnalytics>
    {
        protected override NameValueCollection ConvertTyped(DealTicketSubmittedAnalytics analytics)
        {
            // True only for Market forms. Amend and Oco forms use the second set of metric indices
            // below.
            var orderType = analytics.OrderType == OrderFormType.Market;

            NameValueCollection data;
            
            // Counter example: a failed market order gives cm6=1, cm7=0, cm10=1, and a successful
            // non-market order gives cm8=1, cm9=1, cm11=0. cd22 uses "G29", which drops trailing
            // zeros (10.500 → "10.5"). cm1 uses the market's decimal places, so with 2 places a
            // P&L of 12.3 becomes "12.30".
            data = new NameValueCollection
            {
                ["cd9"] = analytics.CreateDate.ToString("HH:mm:ss"),
                ["cd10"] = analytics.Market.UnderlyingType.GetDescription(),
                ["cd11"] = analytics.Market.Name,
                ["cd12"] = analytics.Market.ProductType.GetDescription(),
                ["cd13"] = string.Empty,
                ["cd14"] = GetProduct(analytics.Market),
                ["cd21"] = analytics.Direction.GetDescription(),
                ["cd22"] = analytics.Amount.ToString("G29"),
                ["cd23"] = ToYesNo(analytics.HasStops),
                ["cd24"] = ToYesNo(analytics.HasLimits),
                ["cd25"] = analytics.OrderType.GetDescription(),
                ["cd28"] = GetStopOptions(analytics),
                ["cd30"] = ToYesNo(analytics.IsPartialStop),
                ["cd31"] = ToYesNo(analytics.IsPartialLimit),
                ["cm1"] = analytics.TransactionPnL.ToString("F" + analytics.Market.PriceDecimalPlaces),
                ["cm" + (orderType ? "6" : "8")] = "1",
                ["cm" + (orderType ? "7" : "9")] = System.Convert.ToInt32(!analytics.IsFailed).ToString(),
                ["cm" + (orderType ? "10" : "11")] = System.Convert.ToInt32(analytics.IsFailed).ToString()
            };

            // cd32 is written only when a failure reason exists, which is the same condition that
            // sets IsFailed.
            if (!string.IsNullOrEmpty(analytics.FailureReason))
            {
                data.Add("cd32", analytics.FailureReason);
            }

            // Applicability is null for models that are not OrderViewModel, and then cd27 is left
            // out.
            if (analytics.Applicability != null)
            {
                data["cd27"] = analytics.Applicability.GetDescription();
            }
            data.Add(base.ConvertTyped(analytics));
            return data;
        }

        /// <summary>
        /// Produces "underlying - name - product type". It uses MobileShortName when that is
        /// non-empty and otherwise falls back to the market's full Name.
        /// </summary>
        private static string GetProduct(ApiMarketInformationDTO market)
        {
            return $"{market.UnderlyingType.GetDescription()} - " +
                   $"{(string.IsNullOrEmpty(market.MobileShortName) ? market.Name : market.MobileShortName)} - " +
                   $"{market.ProductType.GetDescription()}";
        }

        /// <summary>
        /// Lists Guaranteed before Trailing, so having both gives the two names joined with ",". If
        /// the joined text is null or empty, "None" is returned.
        /// </summary>
        private static string GetStopOptions(DealTicketSubmittedAnalytics analytics)
        {
            var stopOptions = new List<string>();
            if (analytics.HasGuaranteedStops)
            {
                stopOptions.Add("Guaranteed");
            }

            if (analytics.HasTrailingStops)
            {
                stopOptions.Add("Trailing");
            }

            var joinedStopOptions = StringUtility.Join(stopOptions, ",");
            if (!string.IsNullOrEmpty(joinedStopOptions))
            {
                return joinedStopOptions;
            }
            return "None";
        }

        private static string ToYesNo(bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}
