/*
 * Position data source for a single position shown in the amalgamated open-positions view: it
 * passes every dependency unchanged to PositionDataSource and adds one step after the base row
 * refresh.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public class AssociatedOrdersAmalgamatedPositionDataSource : PositionDataSource
    {
        public AssociatedOrdersAmalgamatedPositionDataSource(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter,
                                                             ITradingService tradingService, ITerminalSettingsService settingsService,
                                                             IDataRow row, IOrderCommands orderCommands, IInstrumentService instrumentService,
                                                             IPortfolioService portfolioService, IPropertyRegistry propertyRegistry)
            : base(
                localizationRegistry,
                dataFormatter,
                tradingService,
                settingsService,
                row,
                orderCommands,
                instrumentService,
                portfolioService,
                propertyRegistry)
        {
        }

        public override void UpdateRow()
        {
            base.UpdateRow();
            // Set after the base call, so this flag overrides any value the base refresh may have
            // assigned, and the stop and limit columns are always visible for this row type.
            Row.IsStopsAndLimitsVisible = true;
        }
    }
}
