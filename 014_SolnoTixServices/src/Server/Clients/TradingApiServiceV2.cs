/*
 * Forwards account, message, margin, preference, watchlist, market information and order requests
 * to the current Channel, filling in the session's client account id, and passes each resulting
 * task through ExceptionWrappingBehavior.WithExceptionWrapping. Three reads hand RepeatCall a
 * lambda instead of a started task. The other methods invoke Channel once, at call time. Some
 * methods write the account id into the caller's request object before sending it.
 */
using System;
using System.Linq;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.DataObjectsV2.Responses;
using System.Threading.Tasks;
using DTO = SolnoTix.Services.DataObjects;
using DTOV2 = SolnoTix.Services.DataObjectsV2;
using Prism.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Contracts;
using GALVENO.Services;
using SolnoTix.Services.Enums;
using IxneDor.Helpers;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjects.Requests;

namespace SolnoTix.Services.Server.Clients
{
    public class TradingApiServiceV2 : TradingApiClientBase<ITradingApiClientV2>, ITradingApiServiceV2
    {
        /// <summary>
        /// Read from the session on every access, so each call uses whatever account the session
        /// holds at that moment.
        /// </summary>
        private int ClientAccountId
        {
            get
            {
                return this.Session.ClientAccountId;
            }
        }

        public TradingApiServiceV2(
            ISession session,
            IServerRegistry serverRegistry,
            IEventAggregator eventAggregator,
            Func<IMarketsService> marketService)
            : base(session, serverRegistry, eventAggregator, marketService)
        {
        }

        public Task<AccountResultDTO> GetClientAndTradingAccount()
        {
            // RepeatCall gets a lambda, so Channel is read only when the lambda runs, not when
            // this method is called; a run after a server change uses the new channel.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                RepeatCall(() => Channel.GetClientAndTradingAccount()));
        }

        public Task<SavePriceAlertResponseDTO> SavePriceAlert(DTOV2.Requests.SavePriceAlertRequestDTO alert)
        {
            // No RepeatCall here: Channel.SavePriceAlert is invoked immediately on whichever
            // channel is current, and only its task is wrapped.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.SavePriceAlert(alert));
        }

        public Task<DTO.ClientMessageDTO[]> GetClientMessages(Int32 cultureId)
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                RepeatCall(async () =>
                {
                    var clientCommunicationMessagesDtoResponse =
                        await Channel.GetClientMessages(cultureId, ClientAccountId);

                    return clientCommunicationMessagesDtoResponse.ClientCommunicationMessages;
                }));
        }

        public Task<DTO.Responses.ClientMessageReplyResponseDTO> ClientMessageReply(int messageId, bool isTextResponse,
            string textResponse)
        {
            // Accepted is the inverse of isTextResponse, so a plain acceptance passes false;
            // textResponse is sent whatever the flag.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.ClientMessageReply(
                    new DTOV2.Requests.ClientMessageTextReplyDTOv2
                    {
                        ClientAccountId = ClientAccountId,
                        Accepted = !isTextResponse,
                        ClientCommunicationId = messageId,
                        OtherResponse = textResponse
                    }));
        }

        public Task<ClientAccountMarginDTO> GetClientAccountMargin()
        {
            // Goes through RepeatCall like GetClientAndTradingAccount, with the account id read
            // each time the lambda runs.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                RepeatCall(() => Channel.GetClientAccountMargin(ClientAccountId)));
        }

        public Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin()
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetManagedClientAccountsMargin(ClientAccountId));
        }

        public Task<MarketInformationTagLookupResponseDTO> TagLookup()
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.TagLookup(ClientAccountId));
        }

        public Task<SaveClientPreferenceResponseDTO> SaveClientPreference(DTOV2.Requests.SaveClientPreferenceRequestDTOv2 request)
        {
            // Overwrites any account id the caller set, so the request goes out for the session's
            // account; the caller's object is changed too.
            request.ClientAccountId = ClientAccountId;
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.SaveClientPreference(request));
        }

        public Task<GetClientPreferencesResponseDto> GetClientPreferences(ClientPreferenceType[] preferenceTypes)
        {
            // Each enum value becomes its description text and the texts are joined with commas,
            // e.g. two types described as A and B give "A,B"; an empty array gives an empty
            // string.
            var preferences = string.Join(",", preferenceTypes
                .Select(x => EnumHelper.GetDescription(x, false)).ToArray<string>());

            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetClientPreferences(preferences, ClientAccountId));
        }

        public Task<GetClientPreferenceResponseDTO> GetClientPreference(GetClientPreferenceRequestDTO request)
        {
            // Only request.Key is sent; the account comes from the session, not from the request.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetClientPreference(request.Key, ClientAccountId));
        }


        public Task<ListWatchlistResponseDTO> GetWatchlists()
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetWatchlists(ClientAccountId));
        }

        public Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request)
        {
            // As with preferences, the caller's request is stamped with the session account before
            // it is sent.
            request.ClientAccountId = ClientAccountId;

            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.SaveWatchlist(request));
        }

        public Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(int watchlistId)
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.DeleteWatchlist(watchlistId, ClientAccountId));
        }
        
        public Task<GetMarketInformationResponseDTO> GetMarketInformation(int id)
        {
            // The numeric id is sent in its string form, e.g. 42 becomes "42".
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetMarketInformation(id.ToString(), ClientAccountId));
        }

        public Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets()
        {
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetConversionRateFxMarkets(ClientAccountId));
        }
        
        public Task<GetOrderResponseDTO> GetOrder(int orderId)
        {
            // The order id is turned into a string the same way as in GetMarketInformation.
            return ExceptionWrappingBehavior.WithExceptionWrapping(
                Channel.GetOrder(orderId.ToString(), ClientAccountId));
        }
        
    }
}
