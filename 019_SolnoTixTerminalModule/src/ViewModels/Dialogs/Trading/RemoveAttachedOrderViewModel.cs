/*
 * Base for yes/no dialogs that remove attached orders; it gives subclasses a price provider, the
 * trading API and a shared way to handle the update response.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public abstract class RemoveAttachedOrderViewModel : ConfirmationViewModel
    {
        protected IPriceProvider PriceProvider { get; private set; }
        protected ITradingApiService TradingApiService { get; private set; }

        protected override string CancelTextKey => NoKey;
        protected override string SubmitTextKey => YesKey;
        
        protected RemoveAttachedOrderViewModel(IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor)
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            PriceProvider = priceProvider;
            TradingApiService = tradingApiService;
        }

        /// <summary>
        /// Accepted or Pending sets DialogResult to true, and any other status goes to the error
        /// handling instead. IsBusy is cleared in both cases.
        /// </summary>
        protected void OnSuccess(ApiTradeOrderResponseDTO result)
        {
            if ((result.Status != InstructionStatus.Accepted) &&
                (result.Status != InstructionStatus.Pending))
            {
                OnSubmitError(result);
            }
            else
            {
                DialogResult = true;
            }

            IsBusy = false;
        }
    }
}
