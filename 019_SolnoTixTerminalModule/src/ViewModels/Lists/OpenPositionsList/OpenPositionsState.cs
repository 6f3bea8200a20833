/*
 * Carries the open positions list's amalgamate flag and trading account name filter as a plain
 * settable object with no logic.
 */
using System.ComponentModel;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using IContainer = IxneDor.Interfaces.IContainer;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public class OpenPositionsState
    {
        /// <summary>
        /// Nullable, so an unset value can be told apart from an explicit true or false.
        /// </summary>
        public bool? IsAmalgamate { get; set; }
        public string TradingAccountNameFilter { get; set; }
    }
}
