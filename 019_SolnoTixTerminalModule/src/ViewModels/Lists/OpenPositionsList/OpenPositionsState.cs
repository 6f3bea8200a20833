using System.ComponentModel;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.CustomCells;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.ViewModels.Exports;
using SolnoTix.Services.Buttons.Buy;
using SolnoTix.Services.Buttons.MarketPositions.Single;
using SolnoTix.Services.Buttons.MarketPositions.Specified;
using SolnoTix.Services.Buttons.Sell;
using SolnoTix.Services.MarketInformation;
using SolnoTix.Services.Orders;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.UpdaterInfo;
using SolnoTix.Services.QueueViews;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.ViewModels.Lists.DataSources;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using IContainer = IxneDor.Interfaces.IContainer;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    /// <summary>
    /// This holds the list's saved view state. IsAmalgamate is nullable, so "not set" can be told
    /// apart from false.
    /// </summary>
    public class OpenPositionsState
    {
        public bool? IsAmalgamate { get; set; }
        public string TradingAccountNameFilter { get; set; }
    }
}
