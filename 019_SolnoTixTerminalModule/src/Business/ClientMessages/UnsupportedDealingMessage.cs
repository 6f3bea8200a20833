/*
 * A fixed mandatory notice that the service adds for cash equities accounts; its only button, OK,
 * publishes RemoveClientMessageEvent with this instance.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.ClientMessages;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class UnsupportedDealingMessage : IClientMessage
    {
        private readonly IEventAggregator _eventAggregator;

        public string Headline => "Disclaimer";

        public string Message => "Share dealing is unsupported on AT Pro.";

        /// <summary>
        /// The headline and message are fixed text, neither localized nor taken from the server.
        /// </summary>
        public bool IsMandatory => true;

        public ClientMessageImageType ImageType => ClientMessageImageType.Mandatory;

        public IDelegateCommand OkCommand { get; }

        public UnsupportedDealingMessage(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            OkCommand = new DelegateCommandEx(OnOkCommand);
        }

        private void OnOkCommand()
        {
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }
    }
}
