/*
 * Computes and displays the margin effect of an order being prepared: the margin requirement,
 * trading resource before and after the trade, and a declined-request error text. Initialize must
 * run first to supply the request source and the parent model for the pip model. Both refresh
 * commands, immediate and delayed, end in OnRefreshMarginCalculator. Unless only the knockout
 * price changed, it simulates the trade and decides whether Add Funds is shown, then
 * FillMarketCalculator formats the values. Knockout markets with KO margin simulation enabled get
 * their requirement computed locally instead of from the simulation.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxneDor.Logging;
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class MarginCalculator:ViewModelBase
    {
        internal const string MessageKey = "RedCardMessage_RequestDeclined";
        internal const string InstructionFormatKey = "RedCardMessage_InstructionFormatString";
        private const string OrderFormatKey = "RedCardMessage_OrderFormatString";

        private readonly IAccountMarginService _accountMarginService;
        private readonly IDataFormatter _dataFormatter;
        private readonly ILogger _logger;
        private readonly ITradingApiService _tradingApiService;
        /// <summary>
        /// Set by Initialize; it is invoked before the try block in the refresh, so refreshing
        /// before Initialize throws out of the command.
        /// </summary>
        private Func<KnockoutPriceNewOrderDTOViewModel> _requestSource;
        
        private readonly ITraderLocalizationRegistry _traderLocalizationRegistry;
        private readonly IMoneyService _moneyService;
        private readonly ISession _session;
        private readonly IUrlService _urlService;
        private readonly IInteractionService _interactionService;

        private string _errorText;
        public string ErrorText
        {
            get { return _errorText; }
            set { Set(ref _errorText, value); }
        }

        private bool _canRefreshMarginCalculator = true;
        public bool CanRefreshMarginCalculator
        {
            get { return _canRefreshMarginCalculator; }
            set { Set(ref _canRefreshMarginCalculator, value); }
        }

        private string _marginRequirementValue;
        public string MarginRequirementValue { get { return _marginRequirementValue; } set { Set(ref _marginRequirementValue, value); } }

        private string _preTradeValue;
        public string PreTradeValue { get { return _preTradeValue; } set { Set(ref _preTradeValue, value); } }

        private string _postTradeValue;
        public string PostTradeValue { get { return _postTradeValue; } set { Set(ref _postTradeValue, value); } }

        public IAsyncCommand<bool> RefreshMarginCalculatorCommand { get; }
        public IAsyncCommand RefreshMarginCalculatorCommandDelayed { get; }
        public TradeSizePipModel TradeSizePipModel { get; }

        private bool _addFundsVisible;
        public IDelegateCommand AddFundsCommand { get; }
        public bool AddFundsVisible
        {
            get { return _addFundsVisible; }
            set { Set(ref _addFundsVisible, value, AddFundsVisibleChanged); }
        }
        public Action AddFundsVisibleChanged { get; set; }


        public MarginCalculator(IDataFormatter dataFormatter, IAccountMarginService accountMarginService, ITradingApiService tradingApiService, 
            ILogger logger, ITraderLocalizationRegistry localizationRegistry, TradeSizePipModel tradeSizePipModel, IMoneyService moneyService,
            ISession session, IUrlService urlService, IInteractionService interactionService)
            : base(localizationRegistry, null)
        {
            _dataFormatter = dataFormatter;
            _accountMarginService = accountMarginService;
            _tradingApiService = tradingApiService;
            _logger = logger;
            _traderLocalizationRegistry = localizationRegistry;
            _moneyService = moneyService;
            _session = session;
            _urlService = urlService;
            _interactionService = interactionService;
            RefreshMarginCalculatorCommand = new AsyncCommand<bool>(OnRefreshMarginCalculator);
            // The delayed command calls the parameterless overload, which always runs a full
            // refresh, with 300 as its delay argument.
            RefreshMarginCalculatorCommandDelayed = new AsyncCommandDelayed(OnRefreshMarginCalculator, null, 300);
            AddFundsCommand = new DelegateCommandEx(OnAddFunds);
            TradeSizePipModel = AddModel(tradeSizePipModel);
        }

        public void Initialize(Func<KnockoutPriceNewOrderDTOViewModel> requestSource, IOrderViewModelBase parentModel)
        {
            _requestSource = requestSource;
            TradeSizePipModel.Initialize(parentModel);
        }

        /// <summary>
        /// With koPriceChanged true no simulation is made, tradeResult stays null, and Add Funds
        /// visibility is left as it was. A null request from the source ends the refresh with
        /// nothing changed.
        /// </summary>
        private async Task OnRefreshMarginCalculator(bool koPriceChanged)
        {
            var request = _requestSource();
            if (request == null)
            {
                return;
            }

            try
            {
                ApiSimulateTradeOrderResponseDTO tradeResult = null;

                if (!koPriceChanged)
                {
                    AddFundsVisible = false;
                    tradeResult = await _tradingApiService.SimulateTrade(request.Request);

                    // Add Funds is shown only when the overall status reason is 75 and at least
                    // one order carries one of these status reasons.
                    int[] allowedStatuses = { 63, 84, 85, 86, 87, 89 };

                    if (tradeResult.StatusReason == 75 && tradeResult.Orders != null &&
                        tradeResult.Orders.Any(o => allowedStatuses.Any(f => f == o.StatusReason)))
                    {
                        AddFundsVisible = true;
                    }
                }
                
                // A null inner request gives a quantity of zero.
                FillMarketCalculator(request.Market, tradeResult,request.Request?.Quantity ?? decimal.Zero, request.KnockoutPrice, request.AccountCurrency);
            }
            catch (Exception ex)
            {
                // Displayed values are cleared only on a full refresh. ErrorText is always cleared
                // and the exception is logged as a warning, not rethrown.
                if (!koPriceChanged)
                {
                    MarginRequirementValue = null;

                    PreTradeValue = null;

                    PostTradeValue = null;
                }

                AddFundsVisible = false;
                ErrorText = null;
                _logger.Warning(ex);
            }
        }

        private void OnAddFunds()
        {
            _interactionService.ShowUrl(_urlService.CreateUrl(UrlType.Funding));
        }

        private async Task OnRefreshMarginCalculator()
        {
            await OnRefreshMarginCalculator(false);
        }

        private void FillMarketCalculator(ApiMarketInformationDTO market, ApiSimulateTradeOrderResponseDTO tradeResult, decimal quantity, decimal? knockoutPrice, string accountCurrency)
        {
            // The currency label comes from the simulation's currency when there is one, else from
            // the market's currency.
            var marketCurrencyStr = _traderLocalizationRegistry.GetLookupText(SystemLookupType.Currency, tradeResult?.CurrencyId ?? market.MarketCurrencyId);
            var clientResponse = _accountMarginService.GetAccountMargin();

            decimal? marginRequestConvertedValue = null;
            // Local knockout path: the premium requirement from Calculator is scaled by 1.1 when
            // the SG setting is on. For example, 200 becomes 220.
            if (market != null && market.IsKnockout && _session.ServerSettings.IsKoMarginSimulation)
            {
                var knockoutPriceDecimal = knockoutPrice.GetValueOrDefault();
                var sgSimulationOfKoMargin = _session.ServerSettings.IsSgKoMarginSimulation
                    ? 1.1m
                    : 1;
                var marginRequestedKO = Calculator.ComputeKnockoutPremiumRequirement(market, knockoutPriceDecimal, quantity) * sgSimulationOfKoMargin;
                var currency = _moneyService.GetCurrency(market.MarketCurrencyId);

                // When the market currency differs from the account currency, the amount is
                // converted. If conversion leaves the value unchanged only one figure is shown;
                // otherwise it is shown as market amount and code, a slash, then converted amount
                // and account code.
                if (currency.IsoCode != accountCurrency)
                {
                    var convertedMarginRequest = _moneyService.ConvertToAccountCurrency(true, market.MarketCurrencyId, marginRequestedKO, true);
                    marginRequestConvertedValue = convertedMarginRequest.Value;

                    if (marginRequestedKO == convertedMarginRequest.Value)
                    {
                        MarginRequirementValue = _dataFormatter.FormatMoney(marginRequestedKO) + " " + currency.IsoCode;
                    }
                    else
                    {
                        MarginRequirementValue = _dataFormatter.FormatMoney(marginRequestedKO) + " " + currency.IsoCode +
                                                 "/" + _dataFormatter.FormatMoney(convertedMarginRequest.Value) + " " + accountCurrency;
                    }
                }
                else
                {
                    // Same currency: no conversion, and the label uses the localized currency text
                    // instead of the ISO code.
                    marginRequestConvertedValue = marginRequestedKO;
                    MarginRequirementValue = _dataFormatter.FormatMoney(marginRequestedKO) + " " + marketCurrencyStr;
                }
            }
            else if (tradeResult != null)
            {
                // Without the knockout path, the requirement is the extra margin the trade adds.
                // Example: simulated total 1500 minus actual total 1000 gives 500.
                MarginRequirementValue = _dataFormatter.FormatMoney(tradeResult.SimulatedTotalMarginRequirement - tradeResult.ActualTotalMarginRequirement) + " " + marketCurrencyStr;
            }

            // Without account margin data, pre/post values, the refresh flag and ErrorText keep
            // their previous state.
            if (clientResponse == null)
            {
                return;
            }

            PreTradeValue = _dataFormatter.FormatMoney(clientResponse.TradingResource) + " " + clientResponse.CurrencyISO;

            if (marginRequestConvertedValue.HasValue)
            {
                // Post-trade resource is the current trading resource minus the requirement in
                // account currency. Example: 5000 − 220 gives 4780.
                PostTradeValue = _dataFormatter.FormatMoney(clientResponse.TradingResource - marginRequestConvertedValue.Value) + " " + clientResponse.CurrencyISO;
            }
            else if (tradeResult != null)
            {
                PostTradeValue = _dataFormatter.FormatMoney(clientResponse.TradingResource - (tradeResult.SimulatedTotalMarginRequirement - tradeResult.ActualTotalMarginRequirement)) + " " + clientResponse.CurrencyISO;
            }

            // Any fill that reaches this point disables refresh; nothing in this class sets it
            // back to true.
            CanRefreshMarginCalculator = false;

            // A knockout-price-only refresh has no simulation, so the existing error text is kept.
            if (tradeResult == null)
            {
                return;
            }

            if (tradeResult.Status != InstructionStatus.Accepted && tradeResult.Status != InstructionStatus.Pending)
            {
                ErrorText = BuildMessage(tradeResult);
            }
            else
            {
                ErrorText = null;
            }
        }

        /// <summary>
        /// Produces a header line, then the instruction line filled with reason text, status text,
        /// numeric status and numeric reason. One more line follows for each order that
        /// IsMessageRequired selects.
        /// </summary>
        private string BuildMessage(ApiSimulateTradeOrderResponseDTO response)
        {
            var sb = new StringBuilder();
            sb.AppendLine(GetString(MessageKey) + ":");
            sb.AppendFormat(GetString(InstructionFormatKey), _traderLocalizationRegistry.GetLookupText(SystemLookupType.InstructionStatusReason, response.StatusReason), _traderLocalizationRegistry.GetLookupText(SystemLookupType.InstructionStatus, (int)response.Status), (int)response.Status, response.StatusReason);

            if (response.Orders != null)
            {
                foreach (var order in response.Orders)
                {
                    GetOrderText(sb, order);
                }
            }

            return sb.ToString();
        }

        private void GetOrderText(StringBuilder builder, ApiSimulateOrderResponseDTO order)
        {
            if (IsMessageRequired(order))
            {
                // Each order line starts with a newline, so orders appear on separate lines after
                // the instruction line.
                builder.AppendFormat("\n" + GetString(OrderFormatKey), _traderLocalizationRegistry.GetLookupText(SystemLookupType.OrderStatusReason, order.StatusReason), _traderLocalizationRegistry.GetLookupText(SystemLookupType.OrderStatus, (int)order.Status), (int)order.Status, order.StatusReason);
            }
        }

        /// <summary>
        /// Only non-null orders whose status is neither Accepted nor Pending get a line.
        /// </summary>
        private static bool IsMessageRequired(ApiSimulateOrderResponseDTO order)
        {
            if (order == null)
            {
                return false;
            }

            if (order.Status == InstructionStatus.Accepted)
            {
                return false;
            }

            return order.Status != InstructionStatus.Pending;
        }
    }
}
