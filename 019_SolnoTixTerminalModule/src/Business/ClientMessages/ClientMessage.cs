/*
 * Turns one server client message into a list entry that the user must accept. The constructor
 * copies the DTO, processes the message text with session values, and derives the image type and
 * text-response mode from the headline. AcceptCommand sends the reply through the trading API,
 * including any TextResponse the user typed, and then publishes RemoveClientMessageEvent.
 * HyperlinkClickedCommand opens links that are clicked inside the message body.
 */
using IxneDor.Helpers;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server.Clients;
using Prism.Events;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Model;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class ClientMessage : IClientMessage
    {
        internal const string IconMessage = "icon_message";
        internal const string IconAccount = "icon_account";
        internal const string IconMaintenance = "icon_maintenance";
        /// <summary>
        /// A headline that starts with this character marks a message that expects a typed reply;
        /// the character is stripped before display.
        /// </summary>
        internal const char TextResponseMarker = '.';

        private readonly ITradingApiService _tradingApiService;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;

        public int Id { get; }

        public int Priority { get; }

        public string Headline { get; }

        public string Message { get; }

        public bool IsMandatory { get; }

        public ClientMessageImageType ImageType { get; }

        public bool IsTextResponseMessage { get; }

        /// <summary>
        /// Settable so the view can bind the user's reply; it is sent only when AcceptCommand runs.
        /// </summary>
        public string TextResponse { get; set; }

        public IAsyncCommand<HyperlinkClickedEventArgs> HyperlinkClickedCommand { get; }

        public IAsyncCommand AcceptCommand { get; }

        public ClientMessage(ClientMessageDTO dto, ISession session, IInteractionService interactionService, ITradingApiService tradingApiService, IEventAggregator eventAggregator)
        {
            HyperlinkClickedCommand = new AsyncCommand<HyperlinkClickedEventArgs>(OnHyperlinkClickedCommand);
            AcceptCommand = new AsyncCommand(OnAcceptCommand);
            _interactionService = interactionService;
            _tradingApiService = tradingApiService;
            _eventAggregator = eventAggregator;
            _session = session;

            Id = dto.Id;
            Priority = dto.Priority;
            Message = StringUtility.ProcessPattern(dto.Message, 1, _session.LogOnUserName, _session.SessionId);
            IsMandatory = dto.IsMandatory;
            // Mandatory messages always get the Mandatory image; ImageUri is consulted only for
            // optional ones.
            ImageType = IsMandatory ? ClientMessageImageType.Mandatory : GetImageType(dto.ImageUri);

            var headline = dto.Headline;
            // Example: ".Confirm details" gives Headline "Confirm details" and
            // IsTextResponseMessage true; a null or empty headline takes the else branch and is
            // kept as is.
            if ((headline?.Length ?? 0) > 0 && headline[0] == TextResponseMarker)
            {
                Headline = headline.Substring(1);
                IsTextResponseMessage = true;
            }
            else
            {
                Headline = headline;
                IsTextResponseMessage = false;
            }
        }

        private async Task OnAcceptCommand()
        {
            // The removal is published only after the reply call completes, so if that call
            // throws, the message stays in the list.
            await _tradingApiService.TradingApiV2.ClientMessageReply(Id, IsTextResponseMessage, TextResponse);
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }

        private Task OnHyperlinkClickedCommand(HyperlinkClickedEventArgs args)
        {
            // Setting Handled before opening the URL tells the raising control that the click has
            // been dealt with.
            args.Handled = true;
            return _interactionService.ShowUrl(args.URL, false);
        }

        private static ClientMessageImageType GetImageType(string imageUri)
        {
            switch (imageUri)
            {
                case IconMessage:
                    return ClientMessageImageType.Message;
                case IconAccount:
                    return ClientMessageImageType.Account;
                case IconMaintenance:
                    return ClientMessageImageType.Maintenance;
                default:
                    // Any other value, including null, maps to Unknown.
                    return ClientMessageImageType.Unknown;
            }
        }
    }
}
