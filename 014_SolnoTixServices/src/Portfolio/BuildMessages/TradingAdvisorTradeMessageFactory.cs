/*
 * Adds trading-advisor handling to the default factory for position messages. When accepted
 * messages are passed in, it wraps them in a master message and attaches rejection messages for
 * red-card orders; with none it falls back to the default knockout or plain choice. The
 * constructor subscribes to trading responses and keeps each one that holds a red-card order in
 * its managed instructions. BuildMasterTradeMessage then finds the stored response that lists the
 * position's OrderId among its actions and builds the rejections from it. A response must
 * therefore arrive before the message is built for rejections to be attached, and Dispose removes
 * the subscription.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.TradingAdvisor;
using Prism.Events;

namespace SolnoTix.Services.Portfolio.BuildMessages
{
    public class TradingAdvisorTradeMessageFactory : 
        DefaultTradeMessageFactory
    {
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Filled by the event handler and read and trimmed by BuildMasterTradeMessage; entries
        /// stay until consumed.
        /// </summary>
        protected List<ApiTradeOrderResponseDTO> Responses { get; }

        public TradingAdvisorTradeMessageFactory(
            ITradingAdvisorService tradingAdvisorService,
            IMarketsService marketsService,
            IEventAggregator eventAggregator)
            : base(marketsService)
        {
            if (tradingAdvisorService == null)
                throw new ArgumentNullException("tradingAdvisorService");

            Responses = new List<ApiTradeOrderResponseDTO>();

            _tradingAdvisorService = tradingAdvisorService;
            _eventAggregator = eventAggregator;
            // The subscription lasts until Dispose unsubscribes.
            eventAggregator
                .GetEvent<TradingResponseReceivedEvent>()
                .Subscribe(OnTradingResponseReceivedEvent);
        }

        public override Message CreateCloseTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            // A params call with no accepted messages passes an empty array, which takes the
            // default path.
            return !acceptedMessages.IsEmpty()
                ? BuildMasterTradeMessage(position, new CloseMasterTradeMessage(position, acceptedMessages))
                : base.CreateCloseTradeMessage(position, acceptedMessages);
        }

        public override Message CreateNewTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            return !acceptedMessages.IsEmpty()
                ? BuildMasterTradeMessage(position, new NewMasterTradeMessage(position, acceptedMessages))
                : base.CreateNewTradeMessage(position, acceptedMessages);
        }

        public override Message CreateUpdateTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            return !acceptedMessages.IsEmpty()
                ? BuildMasterTradeMessage(position, new UpdateMasterTradeMessage(position, acceptedMessages))
                : base.CreateUpdateTradeMessage(position, acceptedMessages);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // After this, no further responses are added to Responses.
            _eventAggregator
                .GetEvent<TradingResponseReceivedEvent>()
                .Unsubscribe(OnTradingResponseReceivedEvent);
        }

        protected Message BuildMasterTradeMessage(OpenPosition position, MasterTradeMessage masterMessage)
        {
            // The first stored response with any action for this position's OrderId wins.
            var response = Responses.FirstOrDefault(r => r.Actions.Any(a => a.ActionedOrderId == position.OrderId));
            // Without a matching response the master message goes out with no rejections.
            if (response == null)
                return masterMessage;

            // Drops only this order's action so the response can still match other positions; for
            // actions on orders 10 and 11, building for 10 leaves the action for 11.
            if (response.Actions.Length > 0)
                response.Actions = response.Actions.Where(a => a.ActionedOrderId != position.OrderId).ToArray();
            else
                Responses.Remove(response);
            // Rejections come from every managed instruction in the response, not just those for
            // this order.
            masterMessage.RejectedMessages = BuildRejectMessages(response);

            return masterMessage;
        }

        protected Message[] BuildRejectMessages(ApiTradeOrderResponseDTO response)
        {
            // Pairs each order with its instruction, keeps red-card orders, and makes one message
            // per order, so two red-card orders in one instruction give two messages sharing that
            // instruction.
            return response.ManagedInstructions
                .SelectMany(managedInstruction => managedInstruction.Orders,
                            (managedInstruction, order) => new { managedInstruction, order })
                .Where(a => a.order.Status == OrderStatus.RedCard)
                .Select(a => new ManagedRedCardMessage
                {
                    Response = a.managedInstruction,
                    Account = _tradingAdvisorService.GetManagedAccount(a.managedInstruction.ManagedTradingAccountId)
                })
                .Cast<Message>()
                .ToArray();
        }

        private void OnTradingResponseReceivedEvent(TradingResponseReceivedEventArgs arg)
        {
            Debug.WriteLine("Response received");
            // Responses without a red-card order in a managed instruction are not stored.
            if (arg.Response.ManagedInstructions.IsNotEmpty() &&
                arg.Response.ManagedInstructions
                    .Any(i => i.Orders.Any(o => o.Status == OrderStatus.RedCard)))
            {
                Debug.WriteLine("Response contains managed messages");
                Debug.WriteLine("Store response");
                Responses.Add(arg.Response);
            }
        }
    }
}
