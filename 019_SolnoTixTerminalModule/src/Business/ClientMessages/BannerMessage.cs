/*
 * Wraps one server banner as a mandatory entry in the client-messages list. The constructor copies
 * name, text and order from the DTO and builds the URL once. OkCommand opens that URL and then
 * publishes RemoveClientMessageEvent with this instance. LaterCommand only publishes the removal,
 * so either button drops the banner from the list.
 */
using IxneDor.Helpers;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using Prism.Events;
using System.Threading.Tasks;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class BannerMessage : IClientMessage
    {
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;
        private readonly string _url;
        private const string Platform = "atpro";

        public string Headline { get; }

        public string Message { get; }

        public int Order { get; }

        /// <summary>
        /// Tests the processed URL rather than dto.Link; the service keeps only banners for which
        /// this is true.
        /// </summary>
        public bool HasLink => _url.IsNotEmpty();

        public bool IsMandatory => true;

        public ClientMessageImageType ImageType => ClientMessageImageType.BigAccount;

        public IAsyncCommand OkCommand { get; }

        public IDelegateCommand LaterCommand { get; }

        public BannerMessage(BannerDTO dto, IEventAggregator eventAggregator, IInteractionService interactionService, ISession session)
        {
            _eventAggregator = eventAggregator;
            _interactionService = interactionService;

            Headline = dto.Name;
            Message = dto.Text;
            Order = dto.Order;

            // Computed once here, so later session changes do not alter a banner that is already
            // built.
            _url = StringUtility.ProcessPattern(dto.Link, 0, session.SessionId, session.LogOnUserName, Platform);

            OkCommand = new AsyncCommand(OnOkCommand);
            LaterCommand = new DelegateCommandEx(OnLaterCommand);
        }

        private async Task OnOkCommand()
        {
            await _interactionService.ShowUrl(_url, false);

            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }

        private void OnLaterCommand()
        {
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }
    }
}
