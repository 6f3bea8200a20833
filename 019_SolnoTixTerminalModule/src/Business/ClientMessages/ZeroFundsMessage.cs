/*
 * A mandatory client message telling the user their account has no funds, with a link to the
 * funding page. The localized text is wrapped in a link tag, and the funding URL is built from the
 * URL service each time it is read. Each command logs a ZeroFundsAnalytics event and publishes
 * RemoveClientMessageEvent with this message. OK and the hyperlink also open the funding URL,
 * while Later only dismisses the message.
 */
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.Info;
using SolnoTix.TerminalModule.Business.Analytics;
using Prism.Events;
using Telerik.Windows.Documents.Model;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class ZeroFundsMessage : IClientMessage
    {
        /// <summary>
        /// Uses the same localization key as the PII message header.
        /// </summary>
        private const string ImportantHeaderKey = "PIIMessages_Important";
        private const string ZeroFundsMessageKey = "ZeroFundsMessage";
        private const string OpenFundsAction = "Zero Funds Funding Opened";
        private const string DismissFundsAction = "Zero Funds Funding Message Dismissed";
        private readonly IEventAggregator _eventAggregator;
        private readonly IInteractionService _interactionService;
        private readonly IUrlService _urlService;
        private readonly ILocalizationRegistry _localizationRegistry;

        public string Headline
        {
            get { return _localizationRegistry.GetString(ImportantHeaderKey); }
        }

        public string Message
        {
            get { return AddLinkTag(_localizationRegistry.GetString(ZeroFundsMessageKey), _localizationRegistry.CurrentProvider.Language); }
        }

        public bool IsMandatory
        {
            get { return true; }
        }

        public ClientMessageImageType ImageType
        {
            get { return ClientMessageImageType.BigAccount; }
        }

        public string Url
        {
            get { return _urlService.CreateUrl(UrlType.Funding).Url; }
        }

        public IAsyncCommand OkCommand { get; }
        public IDelegateCommand LaterCommand { get; }
        public IAsyncCommand<HyperlinkClickedEventArgs> HyperlinkClickedCommand { get; }

        public bool CanShow { get; set; }

        public ZeroFundsMessage(IEventAggregator eventAggregator, IInteractionService interactionService, IUrlService urlService, ILocalizationRegistry localizationRegistry)
        {
            _eventAggregator = eventAggregator;
            _interactionService = interactionService;
            _urlService = urlService;
            _localizationRegistry = localizationRegistry;

            // OK and hyperlink clicks log the same "opened" action, so the two cannot be told
            // apart in analytics.
            OkCommand = new AsyncCommand(OnOkCommand).WithAnalytics(new ZeroFundsAnalytics(OpenFundsAction));
            LaterCommand = new DelegateCommandEx(OnLaterCommand).WithAnalytics(new ZeroFundsAnalytics(DismissFundsAction));
            HyperlinkClickedCommand = new AsyncCommand<HyperlinkClickedEventArgs>(OnHyperlinkClickedCommand).WithAnalytics(new ZeroFundsAnalytics(OpenFundsAction));
        }

        /// <summary>
        /// The click is marked handled and the message removed before the URL opens. The returned
        /// ShowUrl task is what the async command waits on.
        /// </summary>
        private Task OnHyperlinkClickedCommand(HyperlinkClickedEventArgs args)
        {
            args.Handled = true;
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
            return _interactionService.ShowUrl(Url, false);
        }

        /// <summary>
        /// The reverse order of the hyperlink path: the URL is opened and awaited first, and the
        /// message is removed only afterwards.
        /// </summary>
        private async Task OnOkCommand()
        {
            await _interactionService.ShowUrl(Url, false);
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }

        private void OnLaterCommand()
        {
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }

        /// <summary>
        /// For Chinese (China) the link is wrapped in a right-aligned paragraph. The href is empty,
        /// so the funding URL comes from Url through the commands.
        /// </summary>
        private static string AddLinkTag(string str, IxneDor.Localization.Language lang)
        {
            return lang == IxneDor.Localization.Language.ChineseChina
                ? "<p style='text-align: right'><a href='' style='color: black; text-decoration: underline'>" + str + "</a></p>"
                : "<a href='' style='color: black; text-decoration: underline'>" + str + "</a>";
        }
    }
}
