/*
 * Client preference flags and per-market maps keyed by int, such as quantities and price
 * tolerances, saved through the async Save. PiiMessages has no setter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public interface IClientPreferenceSettings
    {
        bool Hedge { get; set; }

        bool AlertsEmail { get; set; }

        bool AlertsPushNotification { get; set; }

        bool? RecogniaSendEmail { get; set; }

        bool ExpandAmalgamatedPositions { get; set; }

        Dictionary<int, decimal?> MarketQuantities { get; set; }

        Dictionary<int, int?> MarketPriceTolerances { get; set; }

        Dictionary<int, DateTime?> PiiMessages { get; }

        Task Save();
    }
}
